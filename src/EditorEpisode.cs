/*
 * Holds one episode's levels, markers, art and materials and keeps them across scene loads; its
 * asset bundle is unloaded when the object is destroyed.
 */
using UnityEngine;

public class EditorEpisode : MonoBehaviour 
{
	public Enums.Episode episodeName;
	public GameObject[] levels;
    public GameObject boss;
    public GameObject startPoint;
    public GameObject checkPoint;
    public GameObject finishLine;
    public GameObject startPointEndless;
    public GameObject[] art;

    public Material[] materials;

    public void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

	/// <summary>
	/// Returns the first level whose object name equals levelName, or null when none matches.
	/// </summary>
	public GameObject GetLevel(string levelName)
	{
		GameObject level = null;

		foreach (GameObject candidate in levels)
		{
			if (candidate.name == levelName)
			{
				level = candidate;
				break;
			}
		}

		return level;
	}

	void OnDisable()
	{
	}

    public Material[] GetMaterials()
    {
        Material[] mats = new Material[materials.Length];

        int index = 0;
        foreach (Material m in materials)
        {
            // Looking the shader up again by its own name swaps in the one the running build has;
            // when none is found, the material keeps its current shader.
            string shaderName = m.shader.name;
            Shader shader = Shader.Find(shaderName);

            if (shader != null)
            { 
                m.shader = shader; 
            }

            mats[index] = m;
            index++;
        }

        return mats;
    }

    void OnDestroy()
    {
		if (LauncherManager.Instance != null)
		{
			AssetBundleManager.Unload(episodeName.ToString(), LauncherManager.Instance.bundleVersion, false);
		}
    }

}
