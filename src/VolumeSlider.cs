/*
 * Links a UI Slider with the global AudioListener volume both ways: moving the slider sets the
 * volume, and each frame the slider takes the current volume.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Slider))]
public class VolumeSlider : MonoBehaviour
{
    private Slider m_Slider;

    private void Start()
    {
        m_Slider = GetComponent<Slider>();
        m_Slider.value = AudioListener.volume;
        m_Slider.onValueChanged.AddListener(delegate (float sliderValue)
        {
            AudioListener.volume = sliderValue;
        });
    }

    private void Update()
    {
        m_Slider.value = AudioListener.volume;
    }
    
}
