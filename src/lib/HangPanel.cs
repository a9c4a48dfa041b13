/*
 * Builds one word panel for a guess-the-letters activity and runs its play. Generate makes one
 * letter tile per character of the word, hiding the positions listed in the word's indexes, and
 * one star tile per candidate letter. Selection moves across the letter tiles through SelectNext,
 * which skips solved tiles and wraps around. A star click arrives as HangStarClickEvent and is
 * compared with the selected letter, which is revealed on a match. When every letter reports
 * isSolved, the panel becomes Correct once and dispatches CorrectEvent and ColorKnobEvent;
 * listeners are attached only while the component is enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace lib
{
    public class HangPanel : ActivityObject
    {

        /// <summary>
        /// Generate appends to these lists without clearing them.
        /// </summary>
        public List<GameObject> stars;
        public List<GameObject> letters;

        [Space(20)]
        [SerializeField] protected GameObject starPrefab;
        [SerializeField] protected GameObject letterPrefab;
        [SerializeField] protected Transform starPanel;
        [SerializeField] protected Transform letterPanel;
        [SerializeField] protected Image image;

        public HangWord _word;

        public void Generate(HangWord word) {
            _word = word;

            // Positions in word.indexes are 1-based: for "CAT" with indexes {2}, i=1 matches 2, so
            // the "A" is hidden and C and T are shown.
            for( int i=0; i<word.word.Length; i++ ) {
                GameObject obj = Instantiate(letterPrefab, letterPanel);
                letters.Add(obj);
                obj.GetComponent<HangLetter>().letterText.text = word.word[i].ToString();
                if( word.indexes.Contains(i+1) ) {
                    obj.GetComponent<HangLetter>().HideLetter();
                }
                else {
                    obj.GetComponent<HangLetter>().ShowLetter();
                }
            }

            for( int c=0; c<word.letters.Count; c++ ) {
                // Each star goes under the c-th existing child of starPanel, so starPanel needs at
                // least word.letters.Count children already in place.
                GameObject obj = Instantiate(starPrefab, starPanel.GetChild(c));
                stars.Add(obj);
                obj.GetComponent<HangStar>().starText.text = word.letters[c];
            }

            // Forces the canvases to update now so the new tiles are laid out at once.
            Canvas.ForceUpdateCanvases();
        }

        /// <summary>
        /// Handles SwitchEvent; deselection runs before SelectNext looks for a selected tile to
        /// continue from.
        /// </summary>
        void SwitchToNext(SwitchEvent e) {
            DeselectAll();
            SelectNext();
        }
        protected void SelectNext() {
            // Uses the highest-index selected tile, clears the selection, then picks the first
            // unsolved tile after it and wraps to the start; e.g. with 5 tiles, tile 3 selected
            // and tile 4 solved, the search wraps to tile 0 if it is unsolved.
            int lastSelectedIndex = 0;
            bool _selected = false;
            foreach( GameObject _letter in letters ) {
                if( _letter.GetComponent<HangLetter>().isSelected ) {
                    lastSelectedIndex = letters.IndexOf(_letter);
                    _selected = true;
                }
            }
            DeselectAll();
            if( _selected ) {
                if( lastSelectedIndex+1 < letters.Count ) {
                    for( int f=lastSelectedIndex+1; f<letters.Count; f++ ) {
                        if( !letters[f].GetComponent<HangLetter>().isSolved ) {
                            letters[f].GetComponent<HangLetter>().Select();
                            return;
                        }
                    }
                }
                // The wrap stops before lastSelectedIndex, so if that tile is the only unsolved
                // one, nothing gets selected again.
                for( int z=0; z<lastSelectedIndex; z++ ) {
                    if( !letters[z].GetComponent<HangLetter>().isSolved ) {
                        letters[z].GetComponent<HangLetter>().Select();
                        return;
                    }
                }
            }
            else {
                foreach( GameObject _letter in letters ) {
                    if( !_letter.GetComponent<HangLetter>().isSolved ) {
                        _letter.GetComponent<HangLetter>().Select();
                        return;
                    }
                }
            }
            // Reached only when no tile was picked; the state check keeps CorrectEvent and
            // ColorKnobEvent from firing again on later calls.
            if( IsPanelSolved() ) {
                if( state != ActivityObjectState.Correct ) {
                    state = ActivityObjectState.Correct;
                    EventManager.Instance.Dispatch(new CorrectEvent());
                    EventManager.Instance.Dispatch(new ColorKnobEvent());
                }
            }
            else {
                Debug.Log("Not Solved");
            }
        }

        /// <summary>
        /// Returns true for an empty letters list.
        /// </summary>
        private bool IsPanelSolved() {
            bool _solved = true;
            foreach( GameObject letter in letters ) {
                if( !letter.GetComponent<HangLetter>().isSolved )
                    _solved = false;
            }
            return _solved;
        }

        /// <summary>
        /// Matches the star's text against each selected letter by exact, case-sensitive string
        /// equality; when nothing matches, the click does nothing.
        /// </summary>
        protected virtual void CompareLetters(HangStarClickEvent e) {
            for( int l=0; l<letters.Count; l++ ) {
                if( letters[l].GetComponent<HangLetter>().isSelected ) {
                    if( e.item.GetComponent<HangStar>().starText.text == letters[l].GetComponent<HangLetter>().letterText.text ) {
                        OnCorrectLetter(letters[l], e.item);
                        // SelectNext selects the next slot, so the loop stops here: one tile
                        // reveals one letter.
                        SelectNext();
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Shared reveal step; HangLetter and HangStar decide what showing and accepting mean.
        /// </summary>
        protected void OnCorrectLetter(GameObject letter, GameObject star) {
            letter.GetComponent<HangLetter>().ShowLetter();
            star.GetComponent<HangStar>().OnCorrectLetter();
        }

        void DeselectAll() {
            for( int i=0; i<letters.Count; i++ ) {
                if( letters[i].GetComponent<HangLetter>().isSelected )
                    letters[i].GetComponent<HangLetter>().Deselect();
            }
        }

        /// <summary>
        /// Subscribed on enable and removed on disable, so a disabled panel ignores switch and
        /// star-click events.
        /// </summary>
        private void OnEnable() {
            EventManager.Instance.AddListener<SwitchEvent>(SwitchToNext);
            EventManager.Instance.AddListener<HangStarClickEvent>(CompareLetters);
        }
        private void OnDisable() {
            EventManager.Instance.RemoveListener<SwitchEvent>(SwitchToNext);
            EventManager.Instance.RemoveListener<HangStarClickEvent>(CompareLetters);
        }
    }
}
