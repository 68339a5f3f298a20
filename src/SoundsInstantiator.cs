/*
 * Maps a slash-separated sound path to an FMOD asset: the second segment picks one of three lists,
 * and the last segment is matched against asset names.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundsInstantiator : MonoBehaviour 
{
    public List<FMODAsset> ambientAssets;
    public List<FMODAsset> carAssets;
    public List<FMODAsset> musicAssets;
	
	public SoundsInstantiator()
	{ }

    public FMODAsset GetSound(string soundPath)
    {
        string soundName = GetSoundName(soundPath);
        // For the path a/Ambience/Rain the list is ambientAssets and the name searched is Rain; an
        // unknown folder gives a null list, and then GetSound returns null.
        List<FMODAsset> soundPrefabs = GetSoundAssets(soundPath);
        FMODAsset soundPrefab = null;

        if (soundPrefabs != null)
        {
            // The first asset with a matching name wins.
            foreach (FMODAsset asset in soundPrefabs)
            {
                if (asset.name == soundName)
                {
                    soundPrefab = asset; 
                    break;
                }
            }
        }

        return soundPrefab;
    }

    private List<FMODAsset> GetSoundAssets(string soundPath)
    {
        string[] folders = soundPath.Split('/');
        // A path with no slash has no second segment, and this line throws.
        string soundFolder = folders[1];
        Debug.Log("Loading sound from instantiator soundFolder: " + soundFolder);

        List<FMODAsset> soundAssets = null;
        if (soundFolder == "Ambience")
            soundAssets = ambientAssets;
        else if (soundFolder == "Engine Sounds")
            soundAssets = carAssets;
        else if (soundFolder == "GameplayMusic")
            soundAssets = musicAssets;

        return soundAssets;
    }

    private string GetSoundName(string soundPath)
	{
        string[] folders = soundPath.Split('/');
        string soundName = folders[folders.Length - 1];
        Debug.Log("Loading sound from instantiator name: " + soundName);
        return soundName;
	}

}
