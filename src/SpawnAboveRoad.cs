/*
 * Places an object above the road on Start by setting the inherited offset and calling
 * UpdatePositionSafe. It destroys the object once it falls below y -50 or, with destroyWhenFarway,
 * trails the Player by more than 500 units in x.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;


    public class SpawnAboveRoad : ReusableItem
    {
        public bool destroyWhenFarway;
        public float spawningOffsetAboveRoad = 1f;

        void Start ()
        {
            // Player is taken from the scene's Car when not assigned; Update reads it only while
            // destroyWhenFarway is set.
            if (Player == null)
            {
                Player = FindObjectOfType<Car>().transform;
            }

            MoveRoadsign();
        }


        void Update ()
        {
            if (destroyWhenFarway)
            {
                // destroy if road is behind us
                if (transform.position.x - Player.position.x < -500)
                {
                    Destroy(gameObject); // destroy self
                }
            }

            if (transform.position.y < - 50)
            {
                Destroy(gameObject); // destroy self
            }
        }
    
        public void MoveRoadsign ()
        {
            offset = spawningOffsetAboveRoad;
            UpdatePositionSafe();
        }
    }
