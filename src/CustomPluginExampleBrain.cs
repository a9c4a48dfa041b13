using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Plugins.Options;

public class CustomPluginExampleBrain : MonoBehaviour
{
    /// <summary>
    /// One static plugin instance is shared by every tween this class creates.
    /// </summary>
    static CustomRangePlugin customRangePlugin = new CustomRangePlugin();

    CustomRange customRange = new CustomRange(0f, 10f);

    public Text txtCustomRange;
    
    void Start()
    {
        // Since we're using a custom plugin with custom types, we have to use DOTween.To directly instead of using a
        // DOTween shortcuts (which work only for Vector3 and float values).
        // Plus, we have to use the static override that allows to pass a custom plugin.
	    DOTween.To(customRangePlugin, () => customRange, x => customRange = x, new CustomRange(20f, 100f), 4f);
    }

    void Update()
    {
        // The tween runs from (0, 10) to (20, 100) over 4 s. With a linear ease, halfway shows 10
        // and 55.
        txtCustomRange.text = customRange.min + "\n" + customRange.max;
    }
}
