using System;
using System.Collections.Generic;

namespace lib
{
    /// <summary>
    /// Data for one hangman word: indexes are the 1-based positions hidden at start, letters the
    /// tiles offered for it, one tile per entry.
    /// </summary>
    [Serializable]
    public class HangWord
    {
        public string word;
        public List<int> indexes;
        public List<string> letters;
    }
}
