/*
 * Mirror Unity's Quaternion and Vector3 as structs of plain float fields, copied in by the
 * constructor and read back or overwritten through the same-named property.
 */
using UnityEngine;

public struct BellariaQuaternion
{
  public float x;
  public float y;
  public float z;
  public float w;

  public BellariaQuaternion(Quaternion quaternion)
  {
    x = quaternion.x;
    y = quaternion.y;
    z = quaternion.z;
    w = quaternion.w;
  }
  
  /// <summary>
  /// The getter builds a new Quaternion on each call, so changing its result leaves these fields
  /// untouched.
  /// </summary>
  public Quaternion Quaternion
  {
    get
    {
      return new Quaternion(x, y, z, w);
    }
    set
    {
      x = value.x;
      y = value.y;
      z = value.z;
      w = value.w;
    }
  }
}

public struct BellariaVector3
{
  public float x;
  public float y;
  public float z;
  
  public BellariaVector3(Vector3 vector)
  {
    x = vector.x;
    y = vector.y;
    z = vector.z;
  }
  
  public Vector3 Vector3
  {
    get
    {
      return new Vector3(x, y, z);
    }
    set
    {
      x = value.x;
      y = value.y;
      z = value.z;
    }
  }
}
