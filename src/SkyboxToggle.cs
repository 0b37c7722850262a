/*
 * Sets the scene skybox and this object's material cube texture to a matching pair. Start sets the
 * summer day pair; after that, each frame sets the pair for any digit key held. Keys 1 to 9 pick
 * the first nine pairs in field order and 0 picks the last. The keys are checked from 1 to 9 and
 * then 0, so when several are held, the last one checked wins.
 */
using System;
using UnityEngine;

[Serializable]
public class SkyboxToggle : MonoBehaviour
{
	public Material summerdaySkybox;
	public Cubemap summerdayCubemap;
	public Material stormIsComingSkybox;
	public Cubemap stormIsComingCubemap;
	public Material sunsetSemiCloudySkybox;
	public Cubemap sunsetSemiCloudyCubemap;
	public Material rainyDayLondonSkybox;
	public Cubemap rainyDayLondonCubemap;
	public Material semicloudy_afternoonSkybox;
	public Cubemap semicloudy_afternoonCubemap;
	public Material rainyDayMiddlesbroughSkybox;
	public Cubemap rainyDayMiddlesbroughCubemap;
	public Material semiCloudySunsetSkybox;
	public Cubemap semiCloudySunsetCubemap;
	public Material moonShineSkybox;
	public Cubemap moonShineCubemap;
	public Material clearSkySkybox;
	public Cubemap clearSkyCubemap;
	public Material sunriseStarrySkySkybox;
	public Cubemap sunriseStarrySkyCubemap;

	public virtual void Start()
	{
		RenderSettings.skybox = summerdaySkybox;
		// The material must have a _Cube texture property for the cubemap to take effect.
		renderer.material.SetTexture("_Cube",summerdayCubemap);
	}

	public virtual void Update()
	{
		// GetKey stays true while the key is held, so the pair is reassigned every frame until the
		// key is released.
		if (Input.GetKey(KeyCode.Alpha1))
		{
			RenderSettings.skybox = summerdaySkybox;
			renderer.material.SetTexture("_Cube",summerdayCubemap);
		}
		if (Input.GetKey(KeyCode.Alpha2))
		{
			RenderSettings.skybox = stormIsComingSkybox;
			renderer.material.SetTexture("_Cube",stormIsComingCubemap);
		}
		if (Input.GetKey(KeyCode.Alpha3))
		{
			RenderSettings.skybox = sunsetSemiCloudySkybox;
			renderer.material.SetTexture("_Cube",sunsetSemiCloudyCubemap);
		}
		if (Input.GetKey(KeyCode.Alpha4))
		{
			RenderSettings.skybox = rainyDayLondonSkybox;
			renderer.material.SetTexture("_Cube",rainyDayLondonCubemap);
		}
		if (Input.GetKey(KeyCode.Alpha5))
		{
			RenderSettings.skybox = semicloudy_afternoonSkybox;
			renderer.material.SetTexture("_Cube",semicloudy_afternoonCubemap);
		}
		if (Input.GetKey(KeyCode.Alpha6))
		{
			RenderSettings.skybox = rainyDayMiddlesbroughSkybox;
			renderer.material.SetTexture("_Cube",rainyDayMiddlesbroughCubemap);
		}
		if (Input.GetKey(KeyCode.Alpha7))
		{
			RenderSettings.skybox = semiCloudySunsetSkybox;
			renderer.material.SetTexture("_Cube",semiCloudySunsetCubemap);
		}
		if (Input.GetKey(KeyCode.Alpha8))
		{
			RenderSettings.skybox = moonShineSkybox;
			renderer.material.SetTexture("_Cube",moonShineCubemap);
		}
		if (Input.GetKey(KeyCode.Alpha9))
		{
			RenderSettings.skybox = clearSkySkybox;
			renderer.material.SetTexture("_Cube",clearSkyCubemap);
		}
		if (Input.GetKey(KeyCode.Alpha0))
		{
			RenderSettings.skybox = sunriseStarrySkySkybox;
			renderer.material.SetTexture("_Cube",sunriseStarrySkyCubemap);
		}
    }
}
