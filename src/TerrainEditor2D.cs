using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One piece of road: its surface points, in the piece's local space, and the EdgeCollider2D laid
/// along them. The 2D terrain editor's script, customised so RalvarexGenerator can shape a piece
/// from each kind of TerrainBlock. Generated pieces are PIECE_WIDTH units wide and start at the
/// height (offset) where the previous piece ended, so the road runs on without a step.
/// </summary>
public class TerrainEditor2D : MonoBehaviour
{
    private const float PIECE_WIDTH = 100f;

    private const float CHECKPOINT_X = 50f;

    public Material MainMaterial;

    public Material CapMaterial;

    public float CapHeight;

    public float CapOffset;

    public int CapTextureTiling;

    public int TextureSize;

    public bool CreateCap;

    /// <summary>
    /// Width of the terrain in units: set on the blocks' own editors, PIECE_WIDTH on generated pieces.
    /// </summary>
    public float Width;

    /// <summary>
    /// The road surface from left to right, in local space. On a DrawnBlock these are the drawn points.
    /// </summary>
    public List<Vector2> Points = new List<Vector2>();

    /// <summary>
    /// Creates an empty piece with its collider at the given position.
    /// </summary>
    public static GameObject InstantiateTerrain2D(Vector3 position)
    {
        GameObject terrain = new GameObject();
        terrain.name = "New Terrain2D";
        terrain.transform.position = position;
        terrain.AddComponent<TerrainEditor2D>();
        terrain.AddComponent<EdgeCollider2D>();
        return terrain;
    }

    /// <summary>
    /// Height of the last point, where the next piece starts.
    /// </summary>
    public float GetLastVertexPoint()
    {
        return Points[Points.Count - 1].y;
    }

    /// <summary>
    /// Lays the collider along the points.
    /// </summary>
    public void UpdateCollider()
    {
        GetComponent<EdgeCollider2D>().points = Points.ToArray();
    }

    /// <summary>
    /// The flat first piece, with the start object at its left end.
    /// </summary>
    public void Startpoint(GameObject startpoint, float offset)
    {
        Flat(offset);
        Place(startpoint.transform, 0, offset);
    }

    public void EndlessTerrain(EndlessGeneratorMaster generator, float offset)
    {
        Vector2[] points = generator.GetPoints((int)PIECE_WIDTH, new Vector2(transform.position.x, offset));

        Points.Clear();
        Points.Add(new Vector2(0, offset));
        for (int i = 0; i < PIECE_WIDTH; i++)
        {
            Points.Add(new Vector2(i + 1, points[i].y));
        }
        Width = PIECE_WIDTH;
    }

    /// <summary>
    /// Takes the next 200 hill points, half a unit apart, raised so the piece starts at offset.
    /// </summary>
    public void HillTerrain(HillGenerator2000 generator, float offset)
    {
        int first = generator.CurrentCount;
        float start = generator.GetHeight(first);

        Points.Clear();
        for (int i = 0; i <= 2 * PIECE_WIDTH; i++)
        {
            Points.Add(new Vector2(i * 0.5f, offset + generator.GetHeight(first + i) - start));
        }
        Width = PIECE_WIDTH;

        generator.CurrentCount += (int)(2 * PIECE_WIDTH);
    }

    /// <summary>
    /// Copies the next 100 units of the drawn road, raised so the piece starts at offset.
    /// </summary>
    public void Terrain2D(DrawnBlock block, float offset)
    {
        TerrainEditor2D drawn = block.GetComponent<TerrainEditor2D>();
        int first = block.CurrentCount;
        float start = drawn.HeightAt(first);

        Points.Clear();
        for (int i = 0; i <= PIECE_WIDTH; i++)
        {
            Points.Add(new Vector2(i, offset + drawn.HeightAt(first + i) - start));
        }
        Width = PIECE_WIDTH;

        block.CurrentCount += (int)PIECE_WIDTH;
    }

    /// <summary>
    /// A flat piece with the level's checkpoint in the middle.
    /// </summary>
    public void Checkpoint(Checkpoint checkpoint, float offset)
    {
        Flat(offset);
        Place(checkpoint.transform, CHECKPOINT_X, offset);
    }

    public void Bosspoint(float offset)
    {
        Flat(offset);
    }

    /// <summary>
    /// A flat piece with the boss race's finish line in the middle.
    /// </summary>
    public void FinishLine(GameObject finishline, float offset)
    {
        Flat(offset);
        Place(finishline.transform, CHECKPOINT_X, offset);
    }

    public void EmptyBlock(float offset)
    {
        Flat(offset);
    }

    private void Flat(float offset)
    {
        Points.Clear();
        Points.Add(new Vector2(0, offset));
        Points.Add(new Vector2(PIECE_WIDTH, offset));
        Width = PIECE_WIDTH;
    }

    /// <summary>
    /// Puts an object on the road at local x, keeping its own depth.
    /// </summary>
    private void Place(Transform item, float x, float offset)
    {
        item.position = new Vector3(transform.position.x + x, transform.position.y + offset, item.position.z);
    }

    /// <summary>
    /// Road height at local x, between the two points around it. Past either end the end point's
    /// height holds.
    /// </summary>
    private float HeightAt(float x)
    {
        if (x <= Points[0].x)
        {
            return Points[0].y;
        }

        for (int i = 1; i < Points.Count; i++)
        {
            if (x <= Points[i].x)
            {
                Vector2 a = Points[i - 1];
                Vector2 b = Points[i];
                return Mathf.Lerp(a.y, b.y, (x - a.x) / (b.x - a.x));
            }
        }

        return Points[Points.Count - 1].y;
    }
}
