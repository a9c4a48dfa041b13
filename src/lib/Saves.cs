using System;
using System.Collections.Generic;

namespace lib
{
    /// <summary>
    /// Save classes, stored by SaveLoadManager as JSON. Lists start empty, because Load fills them
    /// in place and callers read Count right after.
    /// </summary>
    [Serializable]
    public class BaseActivitySave
    {
    }

    /// <summary>
    /// One activity object or tile: its text (or parent name), whether it is right, its state.
    /// </summary>
    [Serializable]
    public class SentenceSave
    {
        public string stringText;
        public bool isCorrect;
        public ActivityObjectState state;
    }

    [Serializable]
    public class DragDropSave
    {
        public List<SentenceSave> sentences = new List<SentenceSave>();
    }

    [Serializable]
    public class MatchSave
    {
        public List<int> correctPairID = new List<int>();
    }

    [Serializable]
    public class MChoiceSave
    {
        public List<SentenceSave> sentences = new List<SentenceSave>();
    }

    [Serializable]
    public class WordSearchSave
    {
        public List<ColoredWord> coloredWords = new List<ColoredWord>();
    }

    /// <summary>
    /// The sibling indexes of a found word's letter cells; empty for a word not found.
    /// </summary>
    [Serializable]
    public class ColoredWord
    {
        public List<int> lettersIndexes;

        public ColoredWord()
        {
            lettersIndexes = new List<int>();
        }
    }

    [Serializable]
    public class UnscrambleSave
    {
        public List<SentenceSave> sentences = new List<SentenceSave>();
    }

    [Serializable]
    public class TickCrossSave
    {
        public List<bool> givenAnswers = new List<bool>();
        public List<bool> hasPlayed = new List<bool>();
    }

    [Serializable]
    public class VocabularySave
    {
        public List<bool> hasPlayedList = new List<bool>();
    }

    /// <summary>
    /// Progress of the plane and duck games. gamePlayState is true once the intro has played.
    /// </summary>
    [Serializable]
    public class SoccerSave
    {
        public bool gamePlayState;
        public int indexing;
        public float availablePower;
        public bool bossEngaged;
        public int weaponsOwned;
        public List<int> foundedObjectsID = new List<int>();
        public int availableLives;
    }
}
