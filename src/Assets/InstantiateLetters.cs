/*
 * Runs one word puzzle. A word is picked from correctAnswers and its letters are spawned as
 * prefabs into slot objects. Every frame the player's arrangement is read back and compared with
 * the word. The slot count, nearestTransform.Length from 3 to 9, selects the band: its saved
 * question key, its gold reward, its words per level and its offset into the global level number
 * kept in PlayerPrefs "levelNum". Start seeds the question pool and counters. Each Update runs
 * LoadLetters, which spawns only while loadLetters is set, and then CheckAnswer. NextQuestion and
 * SwitchWord reset the slots through AnotherQuestion and raise the flag again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InstantiateLetters : MonoBehaviour
{
    /// <summary>
    /// Per-question letter lists, indexed the same as correctAnswers; element i of threeLetters is
    /// the prefab name for slot i.
    /// </summary>
    public MultiDimensionalInt[] myThreeLetters;

    /// <summary>
    /// Set in Start, and spawned letters read it in their Awake; that works because spawning
    /// happens in Update, after Start.
    /// </summary>
    public static InstantiateLetters instance;
    /// <summary>
    /// Slot objects in answer order; each is expected to hold one letter as child 0, which
    /// CheckAnswer reads and AnotherQuestion destroys.
    /// </summary>
    public GameObject[] parent;
    /// <summary>
    /// Letter prefabs, found by exact name match against letterToInstantiate.
    /// </summary>
    public GameObject[] letters;
    public int[] letterNumber;
    /// <summary>
    /// Its length is the word length for this scene and picks every band-specific branch below.
    /// </summary>
    public Transform[] nearestTransform;
    /// <summary>
    /// Each entry is "word,hint"; split on the comma, part 0 is the answer and part 1 is shown in
    /// hintText.
    /// </summary>
    public string[] correctAnswers;
    public Text[] answerLetterText;
    public Text correctText;
    public GameObject nextButton;
    public Text levelText;
    public Text hintText;
    public GameObject hintGO;
    public AudioSource correctSound;

    private GameObject firstLetter;
    private GameObject secondLetter;
    private GameObject thirdLetter;
    private GameObject fourthLetter;
    private GameObject fifthLetter;
    private GameObject sixthLetter;
    private GameObject seventhLetter;
    private GameObject eighthLetter;
    private GameObject ninthLetter;
    /// <summary>
    /// Global progress loaded from "levelNum", raised by LevelText and written back when an answer
    /// is correct.
    /// </summary>
    private int levelNumber;

    public string[] letter;
    private string answer;
    private bool loadLetters;
    private string[] wordAndHint;
    private int randomNum;
    /// <summary>
    /// Pool of unused question indices; a picked index is removed by value so the word is not drawn
    /// again within this scene.
    /// </summary>
    public List<int> questionInts = new List<int>();
    private int numberToAdd;
    public string[] letterToInstantiate;
    public int[] numberToInstantiate;
    /// <summary>
    /// Gates the reward so gold and the chime fire once per question, even though CheckAnswer runs
    /// every frame.
    /// </summary>
    private bool answerCheck = true;

    /// <summary>
    /// Not loaded from or saved to PlayerPrefs here, so it starts at zero on each scene load.
    /// </summary>
    private int gold;
    private int goldPlusAmount;
    public Text goldText;

    public bool moveLetters;

    public GameObject questionMark;

    public GameObject levelEndPanel;

    /// <summary>
    /// Counts words finished through NextQuestion in this scene; it is compared with wordsInLevel
    /// to end the level.
    /// </summary>
    private int sessionNumber;

    private int wordsInLevel;
    private int levelTextNumber;

    /// <summary>
    /// True only during SwitchWord, so AnotherQuestion skips LevelText and a skipped word does not
    /// advance the level.
    /// </summary>
    private bool usedSwitch;
    private int switchCount;
    public Text switchText;

    /// <summary>
    /// True while the current arrangement is not the answer; SwitchWord is refused once the word is
    /// solved.
    /// </summary>
    private bool ableToSwitch;

    // Start is called before the first frame update
    void Start()
    {
        // A missing key yields 0, which is treated as a fresh game.
        levelNumber = PlayerPrefs.GetInt("levelNum");

        instance = this;

        moveLetters = true;

        goldText.text = gold + string.Empty;

        loadLetters = true;

        correctText.text = string.Empty;

        nextButton.SetActive(false);

        levelEndPanel.SetActive(false);

        // The switch count persists across scenes; a first run starts with 3.
        if(PlayerPrefs.HasKey("switchNum"))
        {
             switchCount = PlayerPrefs.GetInt("switchNum");
        }
        else
        {
            switchCount = 3;
        }
        switchText.text = switchCount + "x";

        sessionNumber = 0;

        // Order matters: the pool must exist before the first LoadLetters, and WordCount must set
        // wordsInLevel before LevelText prints it.
        FillList();

        WordCount();

        LevelText();

        hintGO.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        // LoadLetters only acts while loadLetters is set, so letters spawn on the first frame and
        // after each AnotherQuestion.
        LoadLetters();

        CheckAnswer();
    }

    /// <summary>
    /// Fills the pool with 0..n-1, one value per correctAnswers entry; 20 entries give 0 to 19. On
    /// a fresh pool each value equals its position, so a saved question index can be used directly
    /// as a list position.
    /// </summary>
    private void FillList()
    {
        foreach (string item in correctAnswers)
        {
            questionInts.Add(numberToAdd);
            numberToAdd++;
        }
    }

    /// <summary>
    /// Picks the question for this band. It either restores the one saved under the band's key or
    /// draws a random pool position and saves the chosen index, then spawns one prefab per slot.
    /// Example with a fresh pool of 10 and a draw of 3: randomNum becomes 3, value 3 leaves the
    /// pool, and "firstQN" stores 3. Reopening the scene before solving then restores question 3.
    /// Only the branch matching nearestTransform.Length runs.
    /// </summary>
    private void LoadLetters()
    {
        if(loadLetters == true)
        {
            // Cleared first so the spawn happens once per request rather than every frame.
            loadLetters = false;

            if (nearestTransform.Length == 3 && PlayerPrefs.HasKey("firstQN"))
            {
                randomNum = PlayerPrefs.GetInt("firstQN");
                // The saved index is looked up as a pool position; this gives the same question
                // because the pool is freshly filled when the key is read.
                randomNum = questionInts[randomNum];
                // List.Remove removes by value, so the index leaves the pool wherever it sits.
                questionInts.Remove(randomNum);
            }
            else if (nearestTransform.Length == 3)
            {
                // The int overload of Random.Range excludes the upper bound, so any current pool
                // position from 0 to Count-1 can be drawn.
                randomNum = Random.Range(0, (questionInts.Count));
                randomNum = questionInts[randomNum];
                questionInts.Remove(randomNum);
                // Saved so that reopening the scene before solving shows the same word;
                // CheckAnswer deletes the key on success and AnotherQuestion deletes all keys.
                PlayerPrefs.SetInt("firstQN", randomNum);
            }
            if (nearestTransform.Length == 4 && PlayerPrefs.HasKey("secondQN"))
            {
                randomNum = PlayerPrefs.GetInt("secondQN");
                randomNum = questionInts[randomNum];
                questionInts.Remove(randomNum);
            }
            else if (nearestTransform.Length == 4)
            {
                randomNum = Random.Range(0, (questionInts.Count));
                randomNum = questionInts[randomNum];
                questionInts.Remove(randomNum);
                PlayerPrefs.SetInt("secondQN", randomNum);
            }
            if (nearestTransform.Length == 5 && PlayerPrefs.HasKey("thirdQN"))
            {
                randomNum = PlayerPrefs.GetInt("thirdQN");
                randomNum = questionInts[randomNum];
                questionInts.Remove(randomNum);
            }
            else if (nearestTransform.Length == 5)
            {
                randomNum = Random.Range(0, (questionInts.Count));
                randomNum = questionInts[randomNum];
                questionInts.Remove(randomNum);
                PlayerPrefs.SetInt("thirdQN", randomNum);
            }
            if (nearestTransform.Length == 6 && PlayerPrefs.HasKey("fourthQN"))
            {
                randomNum = PlayerPrefs.GetInt("fourthQN");
                Debug.Log("RN " + questionInts[randomNum]);
                randomNum = questionInts[randomNum];
                questionInts.Remove(randomNum);
            }
            else if (nearestTransform.Length == 6)
            {
                randomNum = Random.Range(0, (questionInts.Count));
                randomNum = questionInts[randomNum];
                questionInts.Remove(randomNum);
                PlayerPrefs.SetInt("fourthQN", randomNum);
            }
            if (nearestTransform.Length == 7 && PlayerPrefs.HasKey("fifthQN"))
            {
                randomNum = PlayerPrefs.GetInt("fifthQN");
                Debug.Log("RN " + questionInts[randomNum]);
                randomNum = questionInts[randomNum];
                questionInts.Remove(randomNum);
            }
            else if (nearestTransform.Length == 7)
            {
                Debug.Log("random");
                randomNum = Random.Range(0, (questionInts.Count));
                randomNum = questionInts[randomNum];
                questionInts.Remove(randomNum);
                PlayerPrefs.SetInt("fifthQN", randomNum);
            }
            if (nearestTransform.Length == 8 && PlayerPrefs.HasKey("sixthQN"))
            {
                randomNum = PlayerPrefs.GetInt("sixthQN");
                randomNum = questionInts[randomNum];
                questionInts.Remove(randomNum);
            }
            else if (nearestTransform.Length == 8)
            {
                randomNum = Random.Range(0, (questionInts.Count));
                randomNum = questionInts[randomNum];
                questionInts.Remove(randomNum);
                PlayerPrefs.SetInt("sixthQN", randomNum);
            }
            if (nearestTransform.Length == 9 && PlayerPrefs.HasKey("seventhQN"))
            {
                randomNum = PlayerPrefs.GetInt("seventhQN");
                randomNum = questionInts[randomNum];
                questionInts.Remove(randomNum);
            }
            else if (nearestTransform.Length == 9)
            {
                randomNum = Random.Range(0, (questionInts.Count));
                randomNum = questionInts[randomNum];
                questionInts.Remove(randomNum);
                PlayerPrefs.SetInt("seventhQN", randomNum);
            }

            // wordAndHint stays in use afterwards as the target word that CheckAnswer compares
            // against every frame.
            wordAndHint = correctAnswers[randomNum].Split(',');
            hintText.text = wordAndHint[1];

            // Only as many names as there are slots are read, so threeLetters needs at least that
            // many entries.
            letterToInstantiate[0] = myThreeLetters[randomNum].threeLetters[0];
            letterToInstantiate[1] = myThreeLetters[randomNum].threeLetters[1];
            letterToInstantiate[2] = myThreeLetters[randomNum].threeLetters[2];
            if (nearestTransform.Length >= 4)
            {
                letterToInstantiate[3] = myThreeLetters[randomNum].threeLetters[3];
            }
            if (nearestTransform.Length >= 5)
            {
                letterToInstantiate[4] = myThreeLetters[randomNum].threeLetters[4];
            }
            if (nearestTransform.Length >= 6)
            {
                letterToInstantiate[5] = myThreeLetters[randomNum].threeLetters[5];
            }
            if (nearestTransform.Length >= 7)
            {
                letterToInstantiate[6] = myThreeLetters[randomNum].threeLetters[6];
            }
            if (nearestTransform.Length >= 8)
            {
                letterToInstantiate[7] = myThreeLetters[randomNum].threeLetters[7];
            }
            if (nearestTransform.Length >= 9)
            {
                letterToInstantiate[8] = myThreeLetters[randomNum].threeLetters[8];
            }


            // Converts names to prefab indices by scanning every prefab for each slot. A name with
            // no matching prefab leaves that slot's previous index in numberToInstantiate.
            foreach (GameObject letterPrefab in letters)
            {
                if (letterPrefab.name == letterToInstantiate[0])
                {
                    numberToInstantiate[0] = System.Array.IndexOf(letters, letterPrefab);
                }

                if (letterPrefab.name == letterToInstantiate[1])
                {
                    numberToInstantiate[1] = System.Array.IndexOf(letters, letterPrefab);
                }

                if (letterPrefab.name == letterToInstantiate[2])
                {
                    numberToInstantiate[2] = System.Array.IndexOf(letters, letterPrefab);
                }

                if (nearestTransform.Length >= 4)
                {
                    if (letterPrefab.name == letterToInstantiate[3])
                    {
                        numberToInstantiate[3] = System.Array.IndexOf(letters, letterPrefab);
                    }
                }

                if (nearestTransform.Length >= 5)
                {
                    if (letterPrefab.name == letterToInstantiate[4])
                    {
                        numberToInstantiate[4] = System.Array.IndexOf(letters, letterPrefab);
                    }
                }

                if (nearestTransform.Length >= 6)
                {
                    if (letterPrefab.name == letterToInstantiate[5])
                    {
                        numberToInstantiate[5] = System.Array.IndexOf(letters, letterPrefab);
                    }
                }

                if (nearestTransform.Length >= 7)
                {
                    if (letterPrefab.name == letterToInstantiate[6])
                    {
                        numberToInstantiate[6] = System.Array.IndexOf(letters, letterPrefab);
                    }
                }

                if (nearestTransform.Length >= 8)
                {
                    if (letterPrefab.name == letterToInstantiate[7])
                    {
                        numberToInstantiate[7] = System.Array.IndexOf(letters, letterPrefab);
                    }
                }

                if (nearestTransform.Length >= 9)
                {
                    if (letterPrefab.name == letterToInstantiate[8])
                    {
                        numberToInstantiate[8] = System.Array.IndexOf(letters, letterPrefab);
                    }
                }
            }
            // With worldPositionStays false, the letter keeps the prefab's local position inside
            // the slot rather than its world position.
            firstLetter = Instantiate(letters[numberToInstantiate[0]]);
            firstLetter.transform.SetParent(parent[0].transform, false);

            secondLetter = Instantiate(letters[numberToInstantiate[1]]);
            secondLetter.transform.SetParent(parent[1].transform, false);

            thirdLetter = Instantiate(letters[numberToInstantiate[2]]);
            thirdLetter.transform.SetParent(parent[2].transform, false);

            if (nearestTransform.Length >= 4)
            {
                fourthLetter = Instantiate(letters[numberToInstantiate[3]]);
                fourthLetter.transform.SetParent(parent[3].transform, false);
            }

            if (nearestTransform.Length >= 5)
            {
                fifthLetter = Instantiate(letters[numberToInstantiate[4]]);
                fifthLetter.transform.SetParent(parent[4].transform, false);
            }

            if (nearestTransform.Length >= 6)
            {
                sixthLetter = Instantiate(letters[numberToInstantiate[5]]);
                sixthLetter.transform.SetParent(parent[5].transform, false);
            }

            if (nearestTransform.Length >= 7)
            {
                seventhLetter = Instantiate(letters[numberToInstantiate[6]]);
                seventhLetter.transform.SetParent(parent[6].transform, false);
            }

            if (nearestTransform.Length >= 8)
            {
                eighthLetter = Instantiate(letters[numberToInstantiate[7]]);
                eighthLetter.transform.SetParent(parent[7].transform, false);
            }

            if (nearestTransform.Length >= 9)
            {
                ninthLetter = Instantiate(letters[numberToInstantiate[8]]);
                ninthLetter.transform.SetParent(parent[8].transform, false);
            }
        }
    }

    /// <summary>
    /// Rebuilds the current answer from the first child under each slot and shows each letter in
    /// answerLetterText. When the joined string equals the word, it locks dragging, shows the
    /// correct state and pays gold once. It runs every frame, so changes made by dragging are seen
    /// on the next frame.
    /// </summary>
    private void CheckAnswer()
    {
        // An empty slot, such as one whose tile is being dragged, keeps its previous letter until
        // a tile lands in it.
        if(parent[0].transform.childCount > 0)
        {
            letter[0] = parent[0].transform.GetChild(0).name;
            // Unity names instances with the seven-character "(Clone)" suffix, so "A(Clone)"
            // becomes "A"; a child name shorter than seven characters would make Remove throw.
            letter[0] = letter[0].Remove((letter[0].Length) - 7);
            answerLetterText[0].text = letter[0];
        }
        if (parent[1].transform.childCount > 0)
        {
            letter[1] = parent[1].transform.GetChild(0).name;
            letter[1] = letter[1].Remove((letter[1].Length) - 7);
            answerLetterText[1].text = letter[1];
        }
        if (parent[2].transform.childCount > 0)
        {
            letter[2] = parent[2].transform.GetChild(0).name;
            letter[2] = letter[2].Remove((letter[2].Length) - 7);
            answerLetterText[2].text = letter[2];
        }
        if(nearestTransform.Length > 3)
        {
            if (parent[3].transform.childCount > 0)
            {
                letter[3] = parent[3].transform.GetChild(0).name;
                letter[3] = letter[3].Remove((letter[3].Length) - 7);
                answerLetterText[3].text = letter[3];
            }
        }
        if (nearestTransform.Length > 4)
        {
            if (parent[4].transform.childCount > 0)
            {
                letter[4] = parent[4].transform.GetChild(0).name;
                letter[4] = letter[4].Remove((letter[4].Length) - 7);
                answerLetterText[4].text = letter[4];
            }
        }
        if (nearestTransform.Length > 5)
        {
            if (parent[5].transform.childCount > 0)
            {
                letter[5] = parent[5].transform.GetChild(0).name;
                letter[5] = letter[5].Remove((letter[5].Length) - 7);
                answerLetterText[5].text = letter[5];
            }
        }
        if (nearestTransform.Length > 6)
        {
            if (parent[6].transform.childCount > 0)
            {
                letter[6] = parent[6].transform.GetChild(0).name;
                letter[6] = letter[6].Remove((letter[6].Length) - 7);
                answerLetterText[6].text = letter[6];
            }
        }
        if (nearestTransform.Length > 7)
        {
            if (parent[7].transform.childCount > 0)
            {
                letter[7] = parent[7].transform.GetChild(0).name;
                letter[7] = letter[7].Remove((letter[7].Length) - 7);
                answerLetterText[7].text = letter[7];
            }
        }
        if (nearestTransform.Length > 8)
        {
            if (parent[8].transform.childCount > 0)
            {
                letter[8] = parent[8].transform.GetChild(0).name;
                letter[8] = letter[8].Remove((letter[8].Length) - 7);
                answerLetterText[8].text = letter[8];
            }
        }
        // Without the hint the reward is 10 per letter, from 30 for three letters up to 90 for
        // nine. With the hint it is UseHint's moneyToAdd, plus 10 for four letters or more. The
        // band's saved question key is removed once solved, so a reopened scene draws a new word.
        if (nearestTransform.Length == 3)
        {
            answer = letter[0] + letter[1] + letter[2];
            if(answer == wordAndHint[0])
            {
                PlayerPrefs.DeleteKey("firstQN");
            }
            if(!UseHint.instance.placeLetterHintUsed)
            {
                goldPlusAmount = 30;
            }
            else
            {
                goldPlusAmount = UseHint.instance.moneyToAdd;
            }
        }
        else if (nearestTransform.Length == 4)
        {
            answer = letter[0] + letter[1] + letter[2] + letter[3];
            if (answer == wordAndHint[0])
            {
                PlayerPrefs.DeleteKey("secondQN");
            }
            if (!UseHint.instance.placeLetterHintUsed)
            {
                goldPlusAmount = 40;
            }
            else
            {
                goldPlusAmount = UseHint.instance.moneyToAdd + 10;
            }
        }
        else if (nearestTransform.Length == 5)
        {
            answer = letter[0] + letter[1] + letter[2] + letter[3] + letter[4];
            if (answer == wordAndHint[0])
            {
                PlayerPrefs.DeleteKey("thirdQN");
            }
            if (!UseHint.instance.placeLetterHintUsed)
            {
                goldPlusAmount = 50;
            }
            else
            {
                goldPlusAmount = UseHint.instance.moneyToAdd + 10;
            }
        }
        else if (nearestTransform.Length == 6)
        {
            answer = letter[0] + letter[1] + letter[2] + letter[3] + letter[4] + letter[5];
            if (answer == wordAndHint[0])
            {
                PlayerPrefs.DeleteKey("fourthQN");
            }
            
            if (!UseHint.instance.placeLetterHintUsed)
            {
                goldPlusAmount = 60;
            }
            else
            {
                goldPlusAmount = UseHint.instance.moneyToAdd + 10;
            }
        }
        else if (nearestTransform.Length == 7)
        {
            answer = letter[0] + letter[1] + letter[2] + letter[3] + letter[4] + letter[5] + letter[6];
            if (answer == wordAndHint[0])
            {
                PlayerPrefs.DeleteKey("fifthQN");
            }
            if (!UseHint.instance.placeLetterHintUsed)
            {
                goldPlusAmount = 70;
            }
            else
            {
                goldPlusAmount = UseHint.instance.moneyToAdd + 10;
            }
        }
        else if (nearestTransform.Length == 8)
        {
            answer = letter[0] + letter[1] + letter[2] + letter[3] + letter[4] + letter[5] + letter[6] + letter[7];
            if (answer == wordAndHint[0])
            {
                PlayerPrefs.DeleteKey("sixthQN");
            }
            if (!UseHint.instance.placeLetterHintUsed)
            {
                goldPlusAmount = 80;
            }
            else
            {
                goldPlusAmount = UseHint.instance.moneyToAdd + 10;
            }
        }
        else if (nearestTransform.Length == 9)
        {
            answer = letter[0] + letter[1] + letter[2] + letter[3] + letter[4] + letter[5] + letter[6] + letter[7] + letter[8];
            if (answer == wordAndHint[0])
            {
                PlayerPrefs.DeleteKey("seventhQN");
            }
            if (!UseHint.instance.placeLetterHintUsed)
            {
                goldPlusAmount = 90;
            }
            else
            {
                goldPlusAmount = UseHint.instance.moneyToAdd + 10;
            }
        }
        Debug.Log(wordAndHint[0]);
        if (answer == wordAndHint[0])
        {
            moveLetters = false;
            correctText.text = "CORRECT";
            nextButton.SetActive(true);
            questionMark.SetActive(false);
            // The first frame that sees the solution pays out; answerCheck stays false until
            // AnotherQuestion, so later frames only refresh the UI.
            if(answerCheck == true)
            {
                answerCheck = false;
                // Turns off the drop sound on the letter held in MoveLetters.instance;
                // AnotherQuestion turns it back on.
                MoveLetters.instance.playSound = false;
                StartCoroutine(PlaySound());
                gold = gold + goldPlusAmount;
                goldText.text = gold + string.Empty;
            }
            
            // LevelText already raised levelNumber for this word, so saving it here records the
            // word as completed.
            PlayerPrefs.SetInt("levelNum", levelNumber);
            ableToSwitch = false;
        }
        else
        {
            ableToSwitch = true;
        }
    }

    /// <summary>
    /// Ends the level when sessionNumber reaches the band's word count (5, 10 or 15) or levelNumber
    /// reaches the band's cumulative end (5, 15, 30, 45, 60, 75 or 90); otherwise it loads another
    /// word. Example in the four-letter band: finishing the tenth word makes sessionNumber 10 and
    /// shows levelEndPanel.
    /// </summary>
    public void NextQuestion()
    {
        sessionNumber += 1;
        if (nearestTransform.Length == 3 && (sessionNumber == 5 || levelNumber == 5))
        {
            // Stepped back by one, so a further press increments to the same limit and shows the
            // panel again instead of passing it.
            sessionNumber = 4;
            // Keeps LoadLetters from spawning a word while the end panel is shown.
            loadLetters = false;
            levelEndPanel.SetActive(true);
            hintGO.SetActive(false);
        }
        else if(nearestTransform.Length == 3)
        {
            AnotherQuestion();
        }
        if (nearestTransform.Length == 4 && (sessionNumber == 10 || levelNumber == 15))
        {
            sessionNumber = 9;
            loadLetters = false;
            levelEndPanel.SetActive(true);
            hintGO.SetActive(false);
        }
        else if (nearestTransform.Length == 4)
        {
            AnotherQuestion();
        }
        if (nearestTransform.Length == 5 && (sessionNumber == 15 || levelNumber == 30))
        {
            sessionNumber = 14;
            loadLetters = false;
            levelEndPanel.SetActive(true);
            hintGO.SetActive(false);
        }
        else if (nearestTransform.Length == 5)
        {
            AnotherQuestion();
        }
        if (nearestTransform.Length == 6 && (sessionNumber == 15 || levelNumber == 45))
        {
            sessionNumber = 14;
            loadLetters = false;
            levelEndPanel.SetActive(true);
            hintGO.SetActive(false);
        }
        else if (nearestTransform.Length == 6)
        {
            AnotherQuestion();
        }
        if (nearestTransform.Length == 7 && (sessionNumber == 15 || levelNumber == 60))
        {
            sessionNumber = 14;
            loadLetters = false;
            levelEndPanel.SetActive(true);
            hintGO.SetActive(false);
        }
        else if (nearestTransform.Length == 7)
        {
            AnotherQuestion();
        }
        if (nearestTransform.Length == 8 && (sessionNumber == 15 || levelNumber == 75))
        {
            sessionNumber = 14;
            loadLetters = false;
            levelEndPanel.SetActive(true);
            hintGO.SetActive(false);
        }
        else if (nearestTransform.Length == 8)
        {
            AnotherQuestion();
        }
        if (nearestTransform.Length == 9 && (sessionNumber == 15 || levelNumber == 90))
        {
            sessionNumber = 14;
            loadLetters = false;
            levelEndPanel.SetActive(true);
            hintGO.SetActive(false);
        }
        else if (nearestTransform.Length == 9)
        {
            AnotherQuestion();
        }
    }

    /// <summary>
    /// Clears the board and sets loadLetters so the next Update spawns a new word; NextQuestion and
    /// SwitchWord both use it.
    /// </summary>
    private void AnotherQuestion()
    {
        moveLetters = true;
        UseHint.instance.placeLetterHintUsed = false;
        answerCheck = true;
        MoveLetters.instance.playSound = true;
            // GetChild(0) expects every slot to hold a letter at this point.
            foreach (GameObject slot in parent)
            {
                Destroy(slot.transform.GetChild(0).gameObject);
            }

            loadLetters = true;

            correctText.text = string.Empty;

            nextButton.SetActive(false);

        if (!usedSwitch)
        {
            LevelText();
        }

        // Every band's saved question is cleared, so the next LoadLetters draws at random instead
        // of restoring.
        PlayerPrefs.DeleteKey("firstQN");
        PlayerPrefs.DeleteKey("secondQN");
        PlayerPrefs.DeleteKey("thirdQN");
        PlayerPrefs.DeleteKey("fourthQN");
        PlayerPrefs.DeleteKey("fifthQN");
        PlayerPrefs.DeleteKey("sixthQN");
        PlayerPrefs.DeleteKey("seventhQN");
    }

    /// <summary>
    /// Words per level are 5 for three letters, 10 for four and 15 for every longer band. The value
    /// is the denominator shown in levelText and matches the session limits in NextQuestion.
    /// </summary>
    private void WordCount()
    {
        if(nearestTransform.Length == 3)
        {
            wordsInLevel = 5;
        }
        else if(nearestTransform.Length == 4)
        {
            wordsInLevel = 10;
        }
        else
        {
            wordsInLevel = 15;
        }
    }

    /// <summary>
    /// Counts the word being started. While levelNumber is below the band's end, it is raised by
    /// one and shown relative to the band's start. Example: in the four-letter band, levelNumber 7
    /// becomes 8 and shows "3/10" after subtracting the 5 words of the three-letter band. Once the
    /// band is finished, levelNumber stays put and the display falls back to sessionNumber + 1.
    /// </summary>
    private void LevelText()
    {
        Debug.Log(levelNumber);
        if(levelNumber <= 4 && nearestTransform.Length == 3)
        {
            levelNumber += 1;
            levelTextNumber = levelNumber;
        }
        else if(levelNumber <= 14 && nearestTransform.Length == 4)
        {
            levelNumber += 1;
            levelTextNumber = levelNumber - 5;
        }
        else if (levelNumber <= 29 && nearestTransform.Length == 5)
        {
            levelNumber += 1;
            levelTextNumber = levelNumber - 15;
        }
        else if (levelNumber <= 44 && nearestTransform.Length == 6)
        {
            levelNumber += 1;
            levelTextNumber = levelNumber - 30;
        }
        else if (levelNumber <= 59 && nearestTransform.Length == 7)
        {
            levelNumber += 1;
            levelTextNumber = levelNumber - 45;
        }
        else if (levelNumber <= 74 && nearestTransform.Length == 8)
        {
            levelNumber += 1;
            levelTextNumber = levelNumber - 60;
        }
        else if (levelNumber <= 89 && nearestTransform.Length == 9)
        {
            levelNumber += 1;
            levelTextNumber = levelNumber - 75;
        }
        else
        {
            levelTextNumber = sessionNumber + 1;
        }
        levelText.text = levelTextNumber + "/" + wordsInLevel;
    }

    /// <summary>
    /// Plays the chime a third of a second after a correct answer.
    /// </summary>
    IEnumerator PlaySound()
    {
        yield return new WaitForSeconds(0.33f);
        correctSound.Play();
    }

    /// <summary>
    /// Skips the current unsolved word at the cost of one switch. usedSwitch is set only around
    /// AnotherQuestion so the level counter is not advanced, and the new count is saved at once.
    /// </summary>
    public void SwitchWord()
    {
        if(switchCount > 0 && ableToSwitch == true)
        {
            usedSwitch = true;
            AnotherQuestion();
            switchCount -= 1;
            PlayerPrefs.SetInt("switchNum", switchCount);
            usedSwitch = false;
            switchText.text = switchCount + "x";
        }
    }

    /// <summary>
    /// Grants one extra switch and saves it; nothing here caps the count.
    /// </summary>
    public void AddSwitch()
    {
        switchCount += 1;
        PlayerPrefs.SetInt("switchNum", switchCount);
        switchText.text = switchCount + "x";
    }
}
