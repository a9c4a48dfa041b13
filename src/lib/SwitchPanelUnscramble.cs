using UnityEngine;

namespace lib
{
    /// <summary>
    /// Knob navigation over the unscramble sentence cards: the shown card drops its words into view.
    /// </summary>
    public class SwitchPanelUnscramble : SwitchPanel
    {
        protected override void Switch(GameObject item)
        {
            base.Switch(item);
            item.GetComponent<SentenceClick>().PlayTweens();
        }

        protected override ActivityObjectState? GetState(GameObject obj)
        {
            return obj.GetComponent<SentenceClick>().state;
        }
    }
}
