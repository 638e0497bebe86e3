/*
 * Lets the player drag a letter tile and drop it into the nearest answer slot. If that slot was
 * occupied, the earlier tile moves into the empty slot, which makes a swap. Slot transforms are
 * copied from InstantiateLetters in Awake; this relies on letters being spawned after
 * InstantiateLetters.Start has set its instance. Dragging follows InstantiateLetters.moveLetters
 * every frame, so a solved word freezes the tiles.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MoveLetters : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
{
    /// <summary>
    /// Each letter's Awake overwrites this, so it refers to the most recently spawned letter.
    /// </summary>
    public static MoveLetters instance;

    /// <summary>
    /// Must have nine elements; slots beyond this scene's count are filled with slot 0 so the
    /// nearest-slot search never meets a null.
    /// </summary>
    public Transform[] nearestTransforms;
    public Transform currentTransform;
    private Transform tMin;

    public GameObject cardShuffle;
    private AudioSource cardSound;

    private Transform letterToMove;
    private Transform tWithoutChild;

    private Transform tToMove;

    public bool drag;

    public bool playSound;

    private void Awake()
    {
     
        instance = this;

        drag = true;

        playSound = true;

        // The drop sound comes from the object tagged "audio".
        cardShuffle = GameObject.FindGameObjectWithTag("audio");

        nearestTransforms[0] = InstantiateLetters.instance.nearestTransform[0];
        nearestTransforms[1] = InstantiateLetters.instance.nearestTransform[1];
        nearestTransforms[2] = InstantiateLetters.instance.nearestTransform[2];

        if (InstantiateLetters.instance.nearestTransform.Length > 3)
        {
            nearestTransforms[3] = InstantiateLetters.instance.nearestTransform[3];
        }
        else
        {
            nearestTransforms[3] = InstantiateLetters.instance.nearestTransform[0];
        }

        if (InstantiateLetters.instance.nearestTransform.Length > 4)
        {
            nearestTransforms[4] = InstantiateLetters.instance.nearestTransform[4];
        }
        else
        {
            nearestTransforms[4] = InstantiateLetters.instance.nearestTransform[0];
        }

        if (InstantiateLetters.instance.nearestTransform.Length > 5)
        {
            nearestTransforms[5] = InstantiateLetters.instance.nearestTransform[5];
        }
        else
        {
            nearestTransforms[5] = InstantiateLetters.instance.nearestTransform[0];
        }

        if (InstantiateLetters.instance.nearestTransform.Length > 6)
        {
            nearestTransforms[6] = InstantiateLetters.instance.nearestTransform[6];
        }
        else
        {
            nearestTransforms[6] = InstantiateLetters.instance.nearestTransform[0];
        }

        if (InstantiateLetters.instance.nearestTransform.Length > 7)
        {
            nearestTransforms[7] = InstantiateLetters.instance.nearestTransform[7];
        }
        else
        {
            nearestTransforms[7] = InstantiateLetters.instance.nearestTransform[0];
        }

        if (InstantiateLetters.instance.nearestTransform.Length > 8)
        {
            nearestTransforms[8] = InstantiateLetters.instance.nearestTransform[8];
        }
        else
        {
            nearestTransforms[8] = InstantiateLetters.instance.nearestTransform[0];
        }

    }

    private void Update()
    {
        drag = InstantiateLetters.instance.moveLetters;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if(drag == true)
        {
            currentTransform = transform;
            // Reparenting to the grandparent takes the tile out of its slot, so that slot has no
            // child during the swap search in OnEndDrag.
            transform.SetParent(transform.parent.parent);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if(drag == true)
        {
            transform.position = eventData.position;
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if(drag == true)
        {
            if (playSound)
            {
                cardSound = cardShuffle.GetComponent<AudioSource>();
                cardSound.Play();
            }
            // Strict less-than keeps the first of equal distances, so the slot-0 padding entries
            // never change which slot wins.
            float minDist = Mathf.Infinity;
            Vector3 currentPos = transform.position;
            foreach (Transform t in nearestTransforms)
            {
                float dist = Vector3.Distance(t.position, currentPos);
                if (dist < minDist)
                {
                    tMin = t;
                    minDist = dist;
                }
            }

            transform.position = tMin.transform.position;
            transform.SetParent(tMin.transform);
            tToMove = null;
            // A slot with two children is where the tile landed on an occupant; its child 0, the
            // earlier tile, moves to an empty slot, normally the one the dragged tile left.
            // Dropping back onto the emptied slot leaves no slot with two children, so nothing
            // moves.
            foreach (Transform t in nearestTransforms)
            {
                if (t.transform.childCount == 0)
                {
                    tWithoutChild = t;

                }
                if(t.transform.childCount == 2)
                {
                    tToMove = t.GetChild(0);
                }
                
            }
            if(tToMove != null)
            {
                tToMove.SetParent(tWithoutChild.transform);
                tToMove.position = tWithoutChild.transform.position;
            }
            
        }
    }
}
