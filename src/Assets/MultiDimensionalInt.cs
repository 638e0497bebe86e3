/// <summary>
/// Holds one word's scrambled letters, one string per letter, serializable by Unity.
/// </summary>
[System.Serializable]
public class MultiDimensionalInt
{
    public string[] threeLetters;
}
