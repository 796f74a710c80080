/*
 * Gathers references to a set of scene objects, one GameObject per layer plus a light, into cached
 * Transform, Renderer, MeshFilter and shared Material fields that other code reads through
 * properties. Nothing is cached until Initialize runs. It reads the TOD_Sky, TOD_Animation and
 * TOD_Time components from this same GameObject, then, for each assigned object, its components
 * and the material its renderer shares. The billboard object is handled as a group, collecting
 * every renderer and mesh filter below it. The camera, rays, scattering and shadows controllers
 * are never filled here and depend on their setters.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TOD_Components : MonoBehaviour
{
	/// <summary>
	/// Inspector-assigned roots. Any may be left empty, and Initialize then skips that object and
	/// leaves its cached fields untouched. Light alone yields a Transform and a Light component but
	/// no renderer, mesh filter or material.
	/// </summary>
	public GameObject Space;

	public GameObject Stars;

	public GameObject Sun;

	public GameObject Moon;

	public GameObject Atmosphere;

	public GameObject Clear;

	public GameObject Clouds;

	public GameObject Billboards;

	public GameObject Light;

	/// <summary>
	/// Backing fields for the pass-through properties below. All stay null until Initialize runs or
	/// a setter is called, and nothing clears them afterwards.
	/// </summary>
	private Transform cachedTransform;

	private Transform spaceTransform;

	private Transform starsTransform;

	private Transform sunTransform;

	private Transform moonTransform;

	private Transform atmosphereTransform;

	private Transform clearTransform;

	private Transform cloudsTransform;

	private Transform billboardsTransform;

	private Transform lightTransform;

	private Renderer spaceRenderer;

	private Renderer starsRenderer;

	private Renderer sunRenderer;

	private Renderer moonRenderer;

	private Renderer atmosphereRenderer;

	private Renderer clearRenderer;

	private Renderer cloudsRenderer;

	/// <summary>
	/// Filled from the whole Billboards hierarchy rather than one object. Its length equals the
	/// number of renderers found, possibly zero, and BillboardMaterials takes the same length.
	/// </summary>
	private Renderer[] billboardRenderers;

	private MeshFilter spaceMeshFilter;

	private MeshFilter starsMeshFilter;

	private MeshFilter sunMeshFilter;

	private MeshFilter moonMeshFilter;

	private MeshFilter atmosphereMeshFilter;

	private MeshFilter clearMeshFilter;

	private MeshFilter cloudsMeshFilter;

	private MeshFilter[] billboardMeshFilters;

	/// <summary>
	/// These hold each renderer's sharedMaterial, not a per-renderer instance, so changing one
	/// changes it for every renderer that uses the same material asset.
	/// </summary>
	private Material spaceMaterial;

	private Material starsMaterial;

	private Material sunMaterial;

	private Material moonMaterial;

	private Material atmosphereMaterial;

	private Material clearMaterial;

	private Material cloudsMaterial;

	private Material[] billboardMaterials;

	private Light lightComponent;

	/// <summary>
	/// Only the first three of these are set by Initialize, all from this GameObject; the other
	/// four start null and are filled only through their setters.
	/// </summary>
	private TOD_Sky sky;

	private TOD_Animation animationController;

	private TOD_Time timeController;

	private TOD_Camera cameraController;

	private TOD_Rays raysController;

	private TOD_Scattering scatteringController;

	private TOD_Shadows shadowsController;

	/// <summary>
	/// Every property is a plain get/set over its field, so any caller can replace a cached
	/// reference after Initialize.
	/// </summary>
	public Transform CachedTransform
	{
		get { return cachedTransform; }
		set { cachedTransform = value; }
	}

	public Transform SpaceTransform
	{
		get { return spaceTransform; }
		set { spaceTransform = value; }
	}

	public Transform StarsTransform
	{
		get { return starsTransform; }
		set { starsTransform = value; }
	}

	public Transform SunTransform
	{
		get { return sunTransform; }
		set { sunTransform = value; }
	}

	public Transform MoonTransform
	{
		get { return moonTransform; }
		set { moonTransform = value; }
	}

	public Transform AtmosphereTransform
	{
		get { return atmosphereTransform; }
		set { atmosphereTransform = value; }
	}

	public Transform ClearTransform
	{
		get { return clearTransform; }
		set { clearTransform = value; }
	}

	public Transform CloudsTransform
	{
		get { return cloudsTransform; }
		set { cloudsTransform = value; }
	}

	public Transform BillboardsTransform
	{
		get { return billboardsTransform; }
		set { billboardsTransform = value; }
	}

	public Transform LightTransform
	{
		get { return lightTransform; }
		set { lightTransform = value; }
	}

	public Renderer SpaceRenderer
	{
		get { return spaceRenderer; }
		set { spaceRenderer = value; }
	}

	public Renderer StarsRenderer
	{
		get { return starsRenderer; }
		set { starsRenderer = value; }
	}

	public Renderer SunRenderer
	{
		get { return sunRenderer; }
		set { sunRenderer = value; }
	}

	public Renderer MoonRenderer
	{
		get { return moonRenderer; }
		set { moonRenderer = value; }
	}

	public Renderer AtmosphereRenderer
	{
		get { return atmosphereRenderer; }
		set { atmosphereRenderer = value; }
	}

	public Renderer ClearRenderer
	{
		get { return clearRenderer; }
		set { clearRenderer = value; }
	}

	public Renderer CloudsRenderer
	{
		get { return cloudsRenderer; }
		set { cloudsRenderer = value; }
	}

	public Renderer[] BillboardRenderers
	{
		get { return billboardRenderers; }
		set { billboardRenderers = value; }
	}

	public MeshFilter SpaceMeshFilter
	{
		get { return spaceMeshFilter; }
		set { spaceMeshFilter = value; }
	}

	public MeshFilter StarsMeshFilter
	{
		get { return starsMeshFilter; }
		set { starsMeshFilter = value; }
	}

	public MeshFilter SunMeshFilter
	{
		get { return sunMeshFilter; }
		set { sunMeshFilter = value; }
	}

	public MeshFilter MoonMeshFilter
	{
		get { return moonMeshFilter; }
		set { moonMeshFilter = value; }
	}

	public MeshFilter AtmosphereMeshFilter
	{
		get { return atmosphereMeshFilter; }
		set { atmosphereMeshFilter = value; }
	}

	public MeshFilter ClearMeshFilter
	{
		get { return clearMeshFilter; }
		set { clearMeshFilter = value; }
	}

	public MeshFilter CloudsMeshFilter
	{
		get { return cloudsMeshFilter; }
		set { cloudsMeshFilter = value; }
	}

	public MeshFilter[] BillboardMeshFilters
	{
		get { return billboardMeshFilters; }
		set { billboardMeshFilters = value; }
	}

	public Material SpaceMaterial
	{
		get { return spaceMaterial; }
		set { spaceMaterial = value; }
	}

	public Material StarsMaterial
	{
		get { return starsMaterial; }
		set { starsMaterial = value; }
	}

	public Material SunMaterial
	{
		get { return sunMaterial; }
		set { sunMaterial = value; }
	}

	public Material MoonMaterial
	{
		get { return moonMaterial; }
		set { moonMaterial = value; }
	}

	public Material AtmosphereMaterial
	{
		get { return atmosphereMaterial; }
		set { atmosphereMaterial = value; }
	}

	public Material ClearMaterial
	{
		get { return clearMaterial; }
		set { clearMaterial = value; }
	}

	public Material CloudsMaterial
	{
		get { return cloudsMaterial; }
		set { cloudsMaterial = value; }
	}

	public Material[] BillboardMaterials
	{
		get { return billboardMaterials; }
		set { billboardMaterials = value; }
	}

	public Light LightComponent
	{
		get { return lightComponent; }
		set { lightComponent = value; }
	}

	public TOD_Sky Sky
	{
		get { return sky; }
		set { sky = value; }
	}

	public TOD_Animation AnimationController
	{
		get { return animationController; }
		set { animationController = value; }
	}

	public TOD_Time TimeController
	{
		get { return timeController; }
		set { timeController = value; }
	}

	public TOD_Camera CameraController
	{
		get { return cameraController; }
		set { cameraController = value; }
	}

	public TOD_Rays RaysController
	{
		get { return raysController; }
		set { raysController = value; }
	}

	public TOD_Scattering ScatteringController
	{
		get { return scatteringController; }
		set { scatteringController = value; }
	}

	public TOD_Shadows ShadowsController
	{
		get { return shadowsController; }
		set { shadowsController = value; }
	}

	/// <summary>
	/// Must run before any property is read. Calling it again refreshes every reference whose root
	/// is still assigned, while roots that became null keep their earlier cached values.
	/// GetComponent returns null for a missing component, leaving only that reference null.
	/// </summary>
	public void Initialize()
	{
		CachedTransform = GetComponent<Transform>();
		Sky = GetComponent<TOD_Sky>();
		AnimationController = GetComponent<TOD_Animation>();
		TimeController = GetComponent<TOD_Time>();

		// Uses UnityEngine.Object's bool conversion, which is false both for an unassigned field
		// and for a destroyed object.
		if (Space)
		{
			SpaceTransform = Space.GetComponent<Transform>();
			SpaceRenderer = Space.GetComponent<Renderer>();
			SpaceMeshFilter = Space.GetComponent<MeshFilter>();
			// The Renderer is used without a check, so each assigned layer object needs a Renderer
			// or Initialize throws here and skips every later object.
			SpaceMaterial = SpaceRenderer.sharedMaterial;
		}

		if (Stars)
		{
			StarsTransform = Stars.GetComponent<Transform>();
			StarsRenderer = Stars.GetComponent<Renderer>();
			StarsMeshFilter = Stars.GetComponent<MeshFilter>();
			StarsMaterial = StarsRenderer.sharedMaterial;
		}

		if (Sun)
		{
			SunTransform = Sun.GetComponent<Transform>();
			SunRenderer = Sun.GetComponent<Renderer>();
			SunMeshFilter = Sun.GetComponent<MeshFilter>();
			SunMaterial = SunRenderer.sharedMaterial;
		}

		if (Moon)
		{
			MoonTransform = Moon.GetComponent<Transform>();
			MoonRenderer = Moon.GetComponent<Renderer>();
			MoonMeshFilter = Moon.GetComponent<MeshFilter>();
			MoonMaterial = MoonRenderer.sharedMaterial;
		}

		if (Atmosphere)
		{
			AtmosphereTransform = Atmosphere.GetComponent<Transform>();
			AtmosphereRenderer = Atmosphere.GetComponent<Renderer>();
			AtmosphereMeshFilter = Atmosphere.GetComponent<MeshFilter>();
			AtmosphereMaterial = AtmosphereRenderer.sharedMaterial;
		}

		if (Clear)
		{
			ClearTransform = Clear.GetComponent<Transform>();
			ClearRenderer = Clear.GetComponent<Renderer>();
			ClearMeshFilter = Clear.GetComponent<MeshFilter>();
			ClearMaterial = ClearRenderer.sharedMaterial;
		}

		if (Clouds)
		{
			CloudsTransform = Clouds.GetComponent<Transform>();
			CloudsRenderer = Clouds.GetComponent<Renderer>();
			CloudsMeshFilter = Clouds.GetComponent<MeshFilter>();
			CloudsMaterial = CloudsRenderer.sharedMaterial;
		}

		if (Billboards)
		{
			BillboardsTransform = Billboards.GetComponent<Transform>();
			// GetComponentsInChildren searches the Billboards object and its descendants, skipping
			// inactive ones by default. For example, three child quads each with a Renderer and
			// MeshFilter give arrays of length three.
			BillboardRenderers = Billboards.GetComponentsInChildren<Renderer>();
			BillboardMeshFilters = Billboards.GetComponentsInChildren<MeshFilter>();
			// Sized from the renderer count so material i belongs to renderer i; the mesh filter
			// array is gathered separately and need not line up the same way.
			BillboardMaterials = new Material[BillboardRenderers.Length];
			for (int i = 0; i < BillboardRenderers.Length; i++)
			{
				BillboardMaterials[i] = BillboardRenderers[i].sharedMaterial;
			}
		}

		if (Light)
		{
			LightTransform = Light.GetComponent<Transform>();
			// In the type argument Light names the UnityEngine.Light component, while the receiver
			// Light is this class's GameObject field; the field hides the type only where an
			// expression is expected.
			LightComponent = Light.GetComponent<Light>();
		}
	}
}
