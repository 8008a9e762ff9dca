/*
 * Sets the chart height to 100 + 250 × slider value, so a slider value of 0.5 gives 225.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChartScaler : MonoBehaviour
{
    [SerializeField] Slider slider;
    [SerializeField] RectTransform chart;

    public void ScaleChart()
    {
        chart.sizeDelta = new Vector2(0, 100 + 250*slider.value);
    }
}
