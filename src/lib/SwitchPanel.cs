using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace lib
{
    /// <summary>
    /// Creates one numbered knob per activity object and shows a single object at a time. Knobs and
    /// ObjectsToSwitch are matched by index. Knobs are coloured from the objects' states.
    /// </summary>
    public class SwitchPanel : MonoBehaviour
    {
        SwitchEvent switchEvent = new SwitchEvent();
        public GameObject navPanel;
        public GameObject knob;

        protected List<GameObject> Knobs = new List<GameObject>();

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

        /// <summary>
        /// The objects come with their saved states already restored. The list must not be empty.
        /// </summary>
        public void Init(List<GameObject> objectsToSwitch)
        {
            ObjectsToSwitch = objectsToSwitch;

            //instantiate knob objects for every ObjectToSwitch
            InitNavPanel();

            // currentItem is set before Switch, so the first Switch hides item 0 and shows it again.
            currentItem = ObjectsToSwitch[0];
            Knobs.ForEach(InitKnobs);
            ObjectsToSwitch.ForEach(SetObjects);
            Switch(ObjectsToSwitch[0]);
        }

        private void InitNavPanel()
        {
            for (int i = 0; i < ObjectsToSwitch.Count; i++)
            {
                GameObject knobInstance = Instantiate(knob);
                // Knob labels start at 1: the third object is shown as "3".
                knobInstance.GetComponentInChildren<TextMeshProUGUI>().text = (i + 1).ToString();
                knobInstance.transform.SetParent(navPanel.transform, false);
                Knobs.Add(knobInstance);
            }
        }

        private void InitKnobs(GameObject obj)
        {
            // The knob prefab must have a Button on its first child.
            obj.transform.GetChild(0).GetComponent<Button>().
                onClick.AddListener(() => OnKnobClick(obj));
        }

        protected virtual void OnKnobClick(GameObject obj)
        {
            if (Knobs.IndexOf(obj) != ObjectsToSwitch.IndexOf(currentItem))
            {
                Switch(ObjectsToSwitch[Knobs.IndexOf(obj)]);
            }
        }

        private void SetObjects(GameObject obj)
        {
            obj.SetActive(false);
        }

        protected virtual void Switch(GameObject item)
        {
            //unactivate current gameobject and activate given item of SwitchableObjects
            if (currentItem)
            {
                iTween.Stop(currentItem);
                currentItem.SetActive(false);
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
            // A knob already shown as correct keeps its correct look instead of being marked as
            // selected.
            if (Knobs[ObjectsToSwitch.IndexOf(item)].GetComponentInChildren<Image>().sprite != knobCorrect)
            {
                SetKnobColors(Knobs[ObjectsToSwitch.IndexOf(item)], ActivityObjectState.Selected);
            }

            currentItem = item;
            switchEvent.currentItem = currentItem;
            EventManager.Instance.Dispatch(switchEvent);
            EventManager.Instance.Dispatch(new SoundClipEvent { audioClip = clickSound });
        }

        /// <summary>
        /// The state of an object, or null for an object that has none.
        /// </summary>
        protected virtual ActivityObjectState? GetState(GameObject obj)
        {
            if (obj.GetComponent<ActivityObject>())
            {
                return obj.GetComponent<ActivityObject>().state;
            }
            return null;
        }

        public void SetSprite()
        {
            for (int i = 0; i < Knobs.Count; i++)
            {
                // Only Normal and Correct states are written here; knobs in any other state keep
                // their sprite.
                if (GetState(ObjectsToSwitch[i]) == ActivityObjectState.Normal)
                {
                    SetKnobColors(Knobs[i], ActivityObjectState.Normal);
                }
                else if (GetState(ObjectsToSwitch[i]) == ActivityObjectState.Correct)
                {
                    SetKnobColors(Knobs[i], ActivityObjectState.Correct);
                }
            }
        }

        private void onStartTween(GameObject item)
        {
            // Restores full scale once ScaleFrom starts, in case the previous tween was cut off.
            item.transform.localScale = new Vector3(1, 1, 1);
        }

        private void OnEnable()
        {
            EventManager.Instance.AddListener<ColorKnobEvent>(OnColorKnob);
            EventManager.Instance.AddListener<ResetKnobEvent>(OnResetKnob);
        }

        private void OnDisable()
        {
            EventManager.Instance.RemoveListener<ColorKnobEvent>(OnColorKnob);
            EventManager.Instance.RemoveListener<ResetKnobEvent>(OnResetKnob);
        }

        private void OnResetKnob(ResetKnobEvent e)
        {
            Switch(ObjectsToSwitch[0]);
            ObjectsToSwitch.ForEach(ResetKnobColor);
        }

        private void ResetKnobColor(GameObject obj)
        {
            SetKnobColors(Knobs[ObjectsToSwitch.IndexOf(obj)], ActivityObjectState.Normal);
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

        /// <summary>
        /// A marked object (CorrectKnob, removed after use) or one in state Correct or False gets
        /// that colour. An object without state or marker is shown False: only activities without
        /// states send the event after a check. Unsolved objects with a state keep their colour.
        /// </summary>
        private void ColorKnobs(GameObject obj)
        {
            GameObject objKnob = Knobs[ObjectsToSwitch.IndexOf(obj)];
            if (obj.GetComponent<CorrectKnob>())
            {
                SetKnobColors(objKnob, ActivityObjectState.Correct);
                Destroy(obj.GetComponent<CorrectKnob>());
            }
            else if (GetState(obj) == null)
            {
                SetKnobColors(objKnob, ActivityObjectState.False);
            }
            else if (GetState(obj) == ActivityObjectState.Correct || GetState(obj) == ActivityObjectState.False)
            {
                SetKnobColors(objKnob, GetState(obj).Value);
            }
        }
    }
}
