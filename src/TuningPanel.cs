using UnityEngine;

public class TuningPanel : MonoBehaviour 
{
   public Sprite[] BrireRoCans;
   public SpriteRenderer BrireRoSprite;

   public GameObject Dude;
   Transform dudePoint;

   private void OnEnable()
   {
      // Capped at 4, so BrireRoCans needs five sprites. For example, 7 boosts shows index 4.
      int index = GameInfo.BoostCount;
      if (index > 4)
         index = 4;

      BrireRoSprite.sprite = BrireRoCans[index];
   }

   public void Refresh()
   {
      OnEnable();
   }

   public void SetDude(Transform dudePoint)
   {
      Dude.transform.position = dudePoint.position;
   }
}
