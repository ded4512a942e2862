/*
 * Finds its dropdowns and sliders among its children by GameObject name in Awake, then fills the
 * graphics quality dropdown with the project's quality level names. Children with other names are
 * ignored. If two children share a matching name, the later one in the search order replaces the
 * earlier.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SettingsManager : MonoBehaviour
{
    [Header("UI Components")]
    TMP_Dropdown resolutionDropdown;
    TMP_Dropdown graphicsQualityDropdown;
    Slider masterVolumeSlider;
    Slider sfxVolumeSlider;
    Slider musicVolumeSlider;

    private void Awake() {
        TMP_Dropdown[] dropdowns = GetComponentsInChildren<TMP_Dropdown>();

        for (int i = 0; i < dropdowns.Length; i++) {
            Debug.Log("DDL: " + dropdowns[i].gameObject.name);

            // Matching is exact and case-sensitive, so a renamed child leaves its field null.
            if (dropdowns[i].gameObject.name.Equals("ResolutionDropdown")) {
                resolutionDropdown = dropdowns[i];
            } else if (dropdowns[i].gameObject.name.Equals("GraphicsQualityDropdown")) {
                graphicsQualityDropdown = dropdowns[i];
            }
        }

        Slider[] sliders = GetComponentsInChildren<Slider>();
        for (int i = 0; i < sliders.Length; i++) {
            Debug.Log("SL: " + sliders[i].gameObject.name);
            if (sliders[i].gameObject.name.Equals("MasterVolumeSlider")) {
                masterVolumeSlider = sliders[i];
            } else if (sliders[i].gameObject.name.Equals("SFXVolumeSlider")) {
                sfxVolumeSlider = sliders[i];
            } else if (sliders[i].gameObject.name.Equals("MusicVolumeSlider")) {
                musicVolumeSlider = sliders[i];
            }
        }

        // clear any previous options and insert the available quality levels
        graphicsQualityDropdown.ClearOptions();
        List<TMP_Dropdown.OptionData> qualityOptions = new List<TMP_Dropdown.OptionData>();

        // Options are added in QualitySettings.names order, so option index i corresponds to
        // quality level i.
        for (int i = 0; i < UnityEngine.QualitySettings.names.Length; i++) {
            qualityOptions.Add(new TMP_Dropdown.OptionData(UnityEngine.QualitySettings.names[i]));
        }
        graphicsQualityDropdown.options = qualityOptions;

    }
}
