/*
 * Drives a row of numbered knobs, one per spelling container, that switch which container is
 * shown. Init builds the knobs, wires their buttons, hides every container and switches to the
 * first. Each switch hides the previous container, shows the chosen one with a scale-in tween,
 * recolors the knobs and dispatches SwitchEvent plus a click sound. Knob clicks also write the
 * chosen index into the parent SpellingTraps, while ColorKnobEvent and ResetKnobEvent recolor or
 * reset the knobs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

namespace lib
{
    public class SpellingSwitchPanel : MonoBehaviour
    {
		SwitchEvent switchEvent = new SwitchEvent();
        public GameObject navPanel;
        public GameObject knob;

        /// <summary>
        /// Knobs[i] belongs to ObjectsToSwitch[i], and lookups in both directions go through
        /// IndexOf.
        /// </summary>
        List<GameObject> Knobs = new List<GameObject>();

        [Header("Sprites")]
        public Sprite knobNormal;
        public Sprite knobSelected;
        public Sprite knobCorrect;
        public Sprite knobFalse;

        [Header("Font Materials")]
        public Material fontMatNormal;
        public Material fontMatSelected;
        public Material fontMatCorrect;
        public Material fontMatFalse;
        
        //objects that this object will switch
        public List<GameObject> ObjectsToSwitch;
        //current displayed object
        GameObject currentItem;
		public AudioClip clickSound;

		public void Init(List<GameObject> objectsToSwitch)
        {
            ObjectsToSwitch = objectsToSwitch;
            Init();
        }

        /// <summary>
        /// ObjectsToSwitch must be non-empty, since its first entry is read directly.
        /// </summary>
        public void Init()
        {

            //instantiate knob objects for every ObjectToSwitch
            InitNavPanel();

            // currentItem is set before the final Switch so that Switch takes its hide-and-show
            // branch, which reactivates the first container after SetObjects has hidden it.
            currentItem = ObjectsToSwitch[0];
            //initializing knob objects of nav panel with parameters
            Knobs.ForEach(InitKnobs);
            //set initial position and unactivate all objects in the object to switch list
            ObjectsToSwitch.ForEach(SetObjects);
            //switch to first object
            Switch(ObjectsToSwitch[0]);
        }

        private void InitNavPanel()
        {
            for (int i = 0; i < ObjectsToSwitch.Count; i++)
            {
                GameObject knobInstance = Instantiate(knob);
                // Labels are one-based, so three containers give knobs 1, 2 and 3.
                knobInstance.GetComponentInChildren<TextMeshProUGUI>().text = (i + 1).ToString();
                knobInstance.transform.SetParent(navPanel.transform, false);
                Knobs.Add(knobInstance);
            }
        }

        private void InitKnobs(GameObject obj)
        {
            // The lambda captures this knob, and its button is the knob's first child.
            obj.transform.GetChild(0).GetComponent<Button>().
                onClick.AddListener(() => OnKnobClick(obj));
        }

        private void OnKnobClick(GameObject obj)
        {
            // Clicking the knob of the shown container does not switch again, but the index is
            // still written to SpellingTraps, which must be a parent of this panel.
            if (Knobs.IndexOf(obj) != ObjectsToSwitch.IndexOf(currentItem))
            {
                Switch(ObjectsToSwitch[Knobs.IndexOf(obj)]);
            }

            GetComponentInParent<SpellingTraps>().activeContainerIndex = Knobs.IndexOf(obj);
        }

        private void SetObjects(GameObject obj)
        {
            obj.transform.localPosition = obj.transform.localPosition;
            obj.SetActive(false);
        }

        private void Switch(GameObject item)
        {
            //unactivate current gameobject and activate given item of SwitchableObjects
            if (currentItem)
            {
                // Stops any tween still running on the outgoing container before it is hidden.
                iTween.Stop(currentItem);
                currentItem.GetComponent<SpellingContainer>().PopupDeactivate();
                currentItem.SetActive(false);
                // The shown item scales from zero up to its current scale over 0.7 s; at the
                // start, onStartTween restores the outgoing item's scale to one, so a container
                // hidden mid-tween is full size when shown again.
                item.SetActive(true);

                //iTween movement
                iTween.ScaleFrom(item, iTween.Hash("scale", new Vector3(0, 0, 0),
                    "time", 0.7f,
                    "onStart", "onStartTween",
                    "onStartTarget", this.gameObject,
                    "onStartParams", currentItem));

                LayoutRebuilder.ForceRebuildLayoutImmediate(item.GetComponent<RectTransform>());
            }

            SetSprite();
            // SetSprite paints knobs Normal or Correct from each word's state; the chosen knob is
            // then marked Selected unless it already shows the Correct sprite.
            if (Knobs[ObjectsToSwitch.IndexOf(item)].GetComponentInChildren<Image>().sprite != knobCorrect)
            {
                SetKnobColors(Knobs[ObjectsToSwitch.IndexOf(item)], ActivityObjectState.Selected);
            }
            


            currentItem = item;
			// The same event instance is reused, with currentItem updated first so listeners see
			// the new container.
			switchEvent.currentItem = currentItem;
			EventManager.Instance.Dispatch(switchEvent);
			EventManager.Instance.Dispatch(new SoundClipEvent { audioClip = clickSound });
		}

        public void SetSprite()
        {
            for (int i = 0; i < Knobs.Count; i++)
            {
                // Knobs.Count bounds the loop, so both lists must be the same length; states other
                // than Normal and Correct leave the knob as it is.
                if (ObjectsToSwitch[i].GetComponent<SpellingContainer>().currentWord.state == ActivityObjectState.Normal)
                {
                    SetKnobColors(Knobs[i], ActivityObjectState.Normal);
                }
                else if (ObjectsToSwitch[i].GetComponent<SpellingContainer>().currentWord.state == ActivityObjectState.Correct)
                {
                    SetKnobColors(Knobs[i], ActivityObjectState.Correct);
                }

            }

        }

        private void onStartTween(GameObject item)
        {
            item.transform.localScale = new Vector3(1, 1, 1);
        }

        private void OnEnable()
        {
            EventManager.Instance.AddListener<ColorKnobEvent>(OnColorKnob);

            EventManager.Instance.AddListener<ResetKnobEvent>(OnResetKnob);
        }

        private void OnResetKnob(ResetKnobEvent e)
        {
            // Switching first marks the first knob Selected, but the loop then repaints every knob
            // Normal, including that one.
            Switch(ObjectsToSwitch[0]);
            ObjectsToSwitch.ForEach(ResetKnobColor);
        }

		private void ResetKnobColor(GameObject obj)
		{
			SetKnobColors(Knobs[ObjectsToSwitch.IndexOf(obj)], ActivityObjectState.Normal);
		}

		private void OnDisable()
        {
            EventManager.Instance.RemoveListener<ColorKnobEvent>(OnColorKnob);
            EventManager.Instance.RemoveListener<ResetKnobEvent>(OnResetKnob);
        }

        private void OnColorKnob(ColorKnobEvent e)
        {
            ObjectsToSwitch.ForEach(ColorKnobs);
        }

        private void SetKnobColors(GameObject knob, ActivityObjectState state)
        {
            //Setting sprite and text mesh pro material of knob
	
            Sprite knobSprite;
            Material fontMaterial;
			switch (state)
			{
                case ActivityObjectState.Normal:
                    knobSprite = knobNormal;
                    fontMaterial = fontMatNormal;
                    break;
                case ActivityObjectState.Selected:
                    knobSprite = knobSelected;
                    fontMaterial = fontMatSelected;
                    break;
                case ActivityObjectState.Correct:
                    knobSprite = knobCorrect;
                    fontMaterial = fontMatCorrect;
                    break;
                case ActivityObjectState.False:
                    knobSprite = knobFalse;
                    fontMaterial = fontMatFalse;
                    break;
                default:
                    knobSprite = knobNormal;
                    fontMaterial = fontMatNormal;
                    break;
            }

            knob.GetComponentInChildren<Image>().sprite = knobSprite;
              knob.GetComponentInChildren<TextMeshProUGUI>().fontMaterial = fontMaterial;
        }

        private void ColorKnobs(GameObject obj)
        {
            // CorrectKnob acts as a one-time marker: its presence paints the knob Correct and the
            // marker is then destroyed, so a later ColorKnobEvent paints that knob False unless a
            // new marker is added.
            if(obj.GetComponent<CorrectKnob>())
            {
                SetKnobColors(Knobs[ObjectsToSwitch.IndexOf(obj)], ActivityObjectState.Correct);
                Destroy(obj.GetComponent<CorrectKnob>());
            }
            else
                SetKnobColors(Knobs[ObjectsToSwitch.IndexOf(obj)], ActivityObjectState.False);
        }

    }
}
