/*
 * Keeps one cloud save manager, created on first Instance access on a GameObject that survives
 * scene loads, and always added as the Android subclass. The base methods only log, return an
 * empty string from LoadData and mark initialisation done; subclasses call base Init to finish
 * their own.
 */
using UnityEngine;
using System;

/// <summary>
///   <para>This class handles cloud data operations</para>
/// </summary>
public class CloudDataManager : MonoBehaviour
{
  public bool IsInitialized = false;
  public int state;

  private static CloudDataManager instance = null;

  public static CloudDataManager Instance
  {
    get
    {
      if (instance == null)
      {
        GameObject go = new GameObject();
        DontDestroyOnLoad(go);
        if (instance == null)
        {
          instance = go.AddComponent<CloudDataManagerAndroid>();
          go.name = "CloudDataManager";
        }
      }
      return instance;
    }
  }
  
  public virtual void Init (System.Action cbInitDone = null)
  {
    Debug.Log (ToString () + " : Init() dummy CloudDataManager to use with editor");
    
    // state moves from 0 to 1 only once, so a second Init call neither re-initialises nor invokes
    // its callback.
    if (state == 0)
    {
      state = 1;
      IsInitialized = true;
      if (cbInitDone != null)
      {
        cbInitDone();
      }
    }
  }
  
  public virtual void SaveGameData (string data, System.Action cbOk = null, System.Action cbError = null)
  {
    Debug.Log (ToString () + " : Dummy SaveData(), Saving : " + data);
  }

  public virtual void LoadData (System.Action<string> cbDataLoaded)
  {
    Debug.Log (ToString () + " : Dummy LoadData()");
    cbDataLoaded(string.Empty);
  }
  
  public virtual void Uninit ()
  {
    Debug.Log (ToString () + " : Dummy Uninit()");
  }
  
  private void OnDestroy ()
  {
    Uninit ();
  }
}
