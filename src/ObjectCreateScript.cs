/*
 * Places pooled bunnies along the road ahead of the car. The first bunny goes at x 110 once the
 * car passes x 0 and is dropped onto the terrain by ray casts. After that, each FixedUpdate checks
 * whether the car has come within 10 units of the last spot and, if so, tries a spot 100 units
 * further on. A candidate spot is sampled with a row of downward rays and accepted only where the
 * terrain is fairly flat and has no objects tagged "board". A rejected spot is skipped but still
 * advances the spacing, and each placed bunny is counted on GameManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectCreateScript : MonoBehaviour
{
    public Transform Car { get; set; }
    Vector3 lastSpawnPosition;
    bool firstSpawn;
    float spawnDistance = 100;
    float spawnOffset = 110;
    float offset = 15f;
    float firstSpawnDistance = 110;

    public int checkPositions = 9;
    public float checkStep = 3;
    public float checkMaxTerrainDiff = 10;

    void Start()
    {
        Car = Object.FindObjectOfType<Car>().transform;
        firstSpawn = false;
    }

    void FixedUpdate()
    {

        Spawn();
    }

    void Spawn()
    {

        if (firstSpawn)
        {
            // Triggers when Car.x + 110 > last.x + 100, that is, once the car is within 10 units
            // of the last spot. With the last spot at 210, a car at 201 gives 311 > 310.
            if (Car.position.x + spawnOffset > lastSpawnPosition.x + spawnDistance)
            {
                // Stops 50 units short of RalvarexGenerator.Length so no spot lies past the end of the
                // terrain.
                if (lastSpawnPosition.x + spawnDistance + 50 < RalvarexGenerator.Length)
                {                    
                    Vector3 goodPosition = lastSpawnPosition + new Vector3(spawnDistance, 0f, 0f);
                    Vector3 adjustedPos = Vector3.zero;                   

                    if(UpdatePosition(goodPosition, ref adjustedPos))
                    {
                        GameObject bunny = ObjectPoolerScript.current.GetPooledObject();
                        
                        if(bunny == null)
                        {
                            // When the pool is empty nothing advances, so the same spot is tried
                            // again on the next step.
                            return;
                        }

                        bunny.SetActive(true);

                        if (bunny.collider2D != null)
                        {
                            bunny.collider2D.enabled = true;
                        }
                        bunny.transform.position = adjustedPos;

                        lastSpawnPosition = bunny.transform.position;
                        GameManager.instance.Bunnies += 1;
                    }
                    else
                    {
                        Debug.Log("Position not Ok! Bunny skipped");
                        // Advancing past a rejected spot keeps the next attempt 100 units further
                        // on.
                        lastSpawnPosition = goodPosition;

                       
                    }
                }
            }
        }
        else if (Car.position.x + spawnOffset > firstSpawnDistance)
        {
            firstSpawn = true;
            GameObject bunny = ObjectPoolerScript.current.GetPooledObject();
            if(bunny == null)
            {
                return;
            }
            bunny.SetActive(true);
            bunny.transform.position = new Vector3(firstSpawnDistance, 0f,0f);
            UpdatePosition(bunny);
            lastSpawnPosition = bunny.transform.position;
            GameManager.instance.Bunnies += 1;
        }
    }

    void UpdatePosition(GameObject obj)
    {
        // Layer 2 is Unity's Ignore Raycast layer, so the casts below pass through the bunny
        // itself. Layer 16 is set once the bunny is placed.
        obj.gameObject.layer = 2; //ignore ourself
        RaycastHit2D upCast = Physics2D.Raycast(obj.transform.position, Vector3.up); //if we are below the terrien, we will fix it now
        if (upCast.collider != null)
        {
            if (upCast.collider.gameObject.name == "New Terrain2D" || upCast.collider.CompareTag("terrain"))
            {


                // Moves the bunny 15 units above the terrain it was under, keeping its z.
                obj.transform.position = new Vector3(obj.transform.position.x, upCast.point.y + offset, obj.transform.position.z);
                if (obj.collider2D != null)
                {
                    obj.collider2D.enabled = true;
                }

                obj.gameObject.layer = 16;
                return;
            }
        }

        RaycastHit2D[] downCast = Physics2D.RaycastAll(obj.transform.position, -Vector2.up, 2000); //cast down and select the closest terrain, so we don't start balancing on top of something that will pin on road (like mountaintop)
        for (int i = 0; i < downCast.Length; i++)
        {
            if (downCast[i].collider.gameObject.name == "New Terrain2D" || downCast[i].collider.CompareTag("terrain"))
            {
                // The Vector2 assignment sets z to 0.
                obj.transform.position = new Vector2(obj.transform.position.x, downCast[i].point.y + offset);
                if (obj.collider2D != null)
                {
                    obj.collider2D.enabled = true;
                }
                break;
            }
        }

        obj.gameObject.layer = 16;
    }

    bool UpdatePosition(Vector3 tryPos, ref Vector3 adjustedPos)
    {
        // With the defaults, this samples 9 columns 3 units apart across the candidate x.
        List<RaycastHit2D> hits = CheckPosition(tryPos, checkPositions, checkStep);

        bool goodSpawnPosition = false;

        if(hits.Count > 0)
        {
            float minY = float.MaxValue;
            float maxY = float.MinValue;

            Vector3 goodPos = Vector3.zero;

            for (int i = 0; i < hits.Count; i++)
            {
                RaycastHit2D h = hits[i];
                minY = Mathf.Min(minY, h.point.y);
                if(h.point.y > maxY)
                {
                    maxY = Mathf.Max(maxY, h.point.y);
                    goodPos = h.point;
                }

            }

            // Uses the hit at the middle index of the list. With one hit per column and 9 columns,
            // that is index 4, the fifth column, 1.5 units left of the candidate's x.
            goodPos = hits[hits.Count / 2].point; 
            float diff = maxY - minY;
            Debug.Log("Spawn position y-diff with " + checkPositions + " checks with " + checkStep + " step = " + diff);

            // The spread of hit heights must stay under checkMaxTerrainDiff. Hits between y 2 and
            // y 9 give 7 and pass the default of 10, while hits between 2 and 14 give 12 and fail.
            if (diff < checkMaxTerrainDiff)
            {
                adjustedPos = new Vector2(goodPos.x, goodPos.y + offset);
                goodSpawnPosition = true;
            }

            for (int i = 0; i < hits.Count; i++)
            {
                // Any hit tagged "board" in any column rejects the spot, even when the terrain is
                // flat.
                if(hits[i].collider.CompareTag("board"))
                {
                    goodSpawnPosition = false;
                    break;
                }
            }
        }
        return goodSpawnPosition;
    }

    public static List<RaycastHit2D> CheckPosition(Vector3 tryPosition, int checkPositions, float checkStep)
    {
        Vector3 dir = Vector3.right * checkStep;
        // The samples are centred on tryPosition. Nine steps of 3 give an offset of 27 / 2 = 13.5,
        // so the rays fall at -13.5, -10.5 and so on up to +10.5 from it.
        Vector3 startPos = tryPosition - dir * checkPositions / 2;

        List<RaycastHit2D> allHits = new List<RaycastHit2D>();

        for (int i = 0; i < checkPositions; i++)
        {
           
            RaycastDown(startPos, allHits);

            startPos = startPos + dir;


        }

        return allHits;
    }

    public static bool RaycastDown(Vector3 fromPos, List<RaycastHit2D> allHits)
    {
        bool goodSpawnPosition = false;

        // Casts downward without limit from 2000 units above and adds every terrain or board hit,
        // so one column can add several hits or none.
        RaycastHit2D[] tryHit = Physics2D.RaycastAll(fromPos + Vector3.up * 2000, -Vector3.up, Mathf.Infinity);
        for (int i = 0; i < tryHit.Length; i++)
        {
            if (tryHit[i].collider.CompareTag("terrain") || tryHit[i].collider.CompareTag("board"))
            {
                Debug.DrawRay(fromPos + Vector3.up * 2000, -Vector3.up * 4000, Color.yellow, 60f);
                allHits.Add(tryHit[i]);
                goodSpawnPosition = true;
            }
        }

        return goodSpawnPosition;
    }
}
