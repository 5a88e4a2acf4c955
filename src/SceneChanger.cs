/*
 * Applies one of several stored weather presets to the skybox tint, ambient colour, water horizon
 * colour, light and rain object. Shortly after Awake, FreashScene reads the current level's
 * weatherSave index and applies that preset. The Get context-menu items copy live scene values
 * into a preset slot and the Set items apply a slot, so presets can be authored in the editor.
 */
using UnityEngine;

[System.Serializable]
public class WeatherData
{
    public Color skyBoxColor;
    public Color skyColor;
    public Color waterColor;

    public Color lightColor;
    public float lightValue;
    public bool rain;
}
/// <summary>
/// 地方场景控制
/// </summary>
public class SceneChanger : MonoBehaviour {
    public Material sky;
    public GameObject rain;
    public Material water;
    public WeatherData[] weatherList;

    public Light light;
    public int nowWeaher;

    private void Awake()
    {
        // The preset is applied 0.1 s after Awake, through Init, rather than during Awake itself.
        Invoke("Init", 0.1f);
    }
    void Init()
    {
        
        FreashScene();
    }
    void GetWeatherData(int index = 0)
    {
        // The rain flag is not captured here; it stays whatever the preset already holds.
        weatherList[index].skyBoxColor = RenderSettings.skybox.GetColor("_Tint");
        weatherList[index].skyColor = RenderSettings.ambientSkyColor;
        weatherList[index].waterColor = water.GetColor("_horizonColor");

        weatherList[index].lightColor = light.color;
        weatherList[index].lightValue = light.intensity;
    }


    void SetWeatherData(int index = 0)
    {
        // The skybox and water materials are edited directly, and nowWeaher records the applied
        // index. An index outside weatherList throws.
        RenderSettings.skybox.SetColor("_Tint", weatherList[index].skyBoxColor);
        RenderSettings.ambientSkyColor = weatherList[index].skyColor;
        water.SetColor("_horizonColor", weatherList[index].waterColor);

        light.GetComponent<Light>().color = weatherList[index].lightColor;
        light.GetComponent<Light>().intensity = weatherList[index].lightValue;
        if (weatherList[index].rain) rain.SetActive(true);
        else rain.SetActive(false);
        nowWeaher = index;
    }

    [ContextMenu("GetWeather1")]
    public void GetWeather1()
    {
        GetWeatherData(0);
    }

    [ContextMenu("GetWeather2")]
    public void GetWeather2()
    {
        GetWeatherData(1);
    }
    [ContextMenu("GetWeather3")]
    public void GetWeather3()
    {
        GetWeatherData(2);
    }
    [ContextMenu("GetWeather4")]
    public void GetWeather4()
    {
        GetWeatherData(3);
    }

    [ContextMenu("SetWeather1")]
    public void SetWeather1()
    {
        SetWeatherData(0);
    }
    [ContextMenu("SetWeather2")]
    public void SetWeather2()
    {
        SetWeatherData(1);
    }
    [ContextMenu("SetWeather3")]
    public void SetWeather3()
    {
        SetWeatherData(2);
    }
    [ContextMenu("SetWeather4")]
    public void SetWeather4()
    {
        SetWeatherData(3);
    }


    public void SetNormal()
    {
        // Exposure values: 1.73 and 1.15 go to the active skybox, and SetBigSnow sets 0.83 on the
        // sky material field.
        RenderSettings.skybox.SetFloat("_Exposure", 1.73f);
    }
    public void SetSmallSnow()
    {
        RenderSettings.skybox.SetFloat("_Exposure", 1.15f);
    }
    public void SetBigSnow()
    {
        sky.SetFloat("_Exposure", 0.83f);
    }
    public void FreashScene()
    {
        // The saved index must fall inside weatherList.
        int weatherSave = Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).weatherSave;
        SetWeatherData(weatherSave);
    }
}
