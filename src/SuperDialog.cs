/*
 * On Start this hides a dialog's child sprites, 2D colliders and mesh renderers and keeps them in
 * lists. Show and Hide then switch all of them, together with a NotificationAnimation, on or off.
 * Show or Hide called before Start would find the lists null.
 */
using UnityEngine;
using System.Collections.Generic;

public class SuperDialog : MonoBehaviour 
{

   public NotificationAnimation Notification;
   private List<SpriteRenderer> sprites;
   private List<Collider2D> colliders;
   private List<MeshRenderer> meshes;

   // Use this for initialization
   void Start ()
   {
      sprites = new List<SpriteRenderer>();
      colliders = new List<Collider2D>();
      meshes = new List<MeshRenderer>();
      // GetComponentsInChildren includes this object's own components and by default skips
      // inactive children, so objects that are inactive at Start are never collected.
      SpriteRenderer[] SpriteContainer = transform.GetComponentsInChildren<SpriteRenderer>();
      foreach (SpriteRenderer sprite in SpriteContainer)
      {
	      sprite.enabled = false;
	      sprites.Add (sprite);
      }
      Collider2D[] CollisionContainer = transform.GetComponentsInChildren<Collider2D>();
      foreach(Collider2D collision in CollisionContainer)
      {
	      collision.enabled = false;
	      colliders.Add (collision);
      }
      MeshRenderer[] MeshContainer = transform.GetComponentsInChildren<MeshRenderer>();
      foreach(MeshRenderer mesh in MeshContainer)
      {
	      mesh.enabled = false;
	      meshes.Add (mesh);
      }
      
      // Looks for a NotificationAnimation on this object first, then on its children; Notification
      // must be found, since it is disabled right after.
      if(Notification == null)
      {
	      Notification = gameObject.GetComponent<NotificationAnimation>();
	      if(Notification == null)
      		Notification = gameObject.GetComponentInChildren<NotificationAnimation>();
      }
      Notification.enabled = false;
   }
	
   /// <summary>
   /// Components added after Start are not in the lists and are left as they are.
   /// </summary>
   public void Show()
   {
      Notification.enabled = true;
      foreach( SpriteRenderer sprite in sprites)
      {
	      sprite.enabled = true;
      }
      foreach( Collider2D collision in colliders)
      {
	      collision.enabled = true;
      }
      foreach(MeshRenderer mesh in meshes)
      {
	      mesh.enabled = true;
      }
   }

   public void Hide()
   {
      Notification.enabled = false;
      foreach( SpriteRenderer sprite in sprites)
      {
	      sprite.enabled = false;
      }
      foreach( Collider2D collision in colliders)
      {
	      collision.enabled = false;
      }
      foreach(MeshRenderer mesh in meshes)
      {
	      mesh.enabled = false;
      }
   }
}
