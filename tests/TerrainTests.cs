/*
 * Checks the terrain pipeline on a scene built in code. A manager chains a custom keypoint
 * sequence from its origin, and two mesh generators take turns drawing it as the camera comes into
 * range. Static lookups answer height, slope and normal below a point. Further tests drive the
 * keypoint generator's index bookkeeping, the add and delete helpers of two sequence editors, and
 * a renderer that turns keypoints into a vertex strip and an edge collider. Each test builds its
 * scene fresh through the base class, so no state carries over.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TerrainTests : BareScene
{
    /// <summary>
    /// From (0, 5): flat to x 4, then up 2 to (8, 7), a vertex every unit; the next sequence goes in
    /// once the camera, at x 0, is within 5 of the end, and is drawn once it is within 1.
    /// </summary>
    static TerrainManager Terrain()
    {
        // The tag lets Camera.main find this camera, and the first test moves it through that
        // lookup.
        Build<Camera>("Camera", c => c.tag = "MainCamera");
        return Build<TerrainManager>("Terrain", t =>
        {
            t.keypointOrigin = V(0f, 5f);
            t.spawnCustomSequenceAheadOffset = 5f;
            t.spawnTerrainAheadOffset = 1f;
            t.meshGenerator1 = Build<MeshGenerator>("Mesh1");
            t.meshGenerator2 = Build<MeshGenerator>("Mesh2");
            // Worked chain from (0, 5): the first keypoint adds (4, 0) to end at (4, 5), and the
            // second adds (4, 2) to end at (8, 7).
            List<Keypoint> keypoints = new List<Keypoint> { new Keypoint(4f, 0f, Shape.SineInOut), new Keypoint(4f, 2f, Shape.SineInOut) };
            keypoints.ForEach(k => k.vertexSegment = 1f);
            t.customSequences = new List<CustomSequence> { new CustomSequence { keypoints = keypoints } };
        });
    }

    [Fact]
    public void Awake_ChainsTheSequence_UpdateDrawsItOnOneGenerator()
    {
        TerrainManager terrain = Terrain();
        Engine.Step(1f / 60f);
        Engine.Step(1f / 60f);

        // One pass of the two-keypoint sequence.
        Assert.Equal(2, terrain.keypoints.Length);
        Near(V(4f, 5f), terrain.keypoints[1].startPoint);
        Near(V(8f, 7f), terrain.keypoints[1].endPoint);
        // The test does not fix which generator draws first, so it takes whichever holds a last
        // mesh and treats the other as the spare.
        MeshGenerator drawn = terrain.meshGenerator1.lastMesh ? terrain.meshGenerator1 : terrain.meshGenerator2;
        MeshGenerator other = drawn == terrain.meshGenerator1 ? terrain.meshGenerator2 : terrain.meshGenerator1;
        Mesh mesh = drawn.GetComponent<MeshFilter>().mesh;
        // 20 vertices are 10 top and bottom pairs, 5 points per keypoint, with the point at x 4
        // appearing once for each. Tops are even indices and bottoms odd, 10 lower, so vertex 19
        // is (8, 7 - 10).
        Assert.Equal(20, mesh.vertices.Length);
        Near(V(0f, 5f), mesh.vertices[0]);
        Near(V(0f, -5f), mesh.vertices[1]);
        Near(V(8f, -3f), mesh.vertices[19]);
        // Each neighbouring pair of points gets a quad of two triangles: 9 gaps × 6 indices = 54.
        Assert.Equal(54, mesh.triangles.Length);
        Vector2[] edge = drawn.GetComponent<EdgeCollider2D>().points;
        Assert.Equal(10, edge.Length);
        Near(V(8f, 6.5f), edge[9]);
        // The spare generator has drawn nothing yet.
        Assert.Empty(other.GetComponent<MeshFilter>().mesh.vertices);

        // The camera at x 4 comes within 5 of the end: the sequence goes in again, from (8, 7),
        // leaving the first in place; at x 7.5 it is drawn on the other generator.
        Camera.main.transform.position = V(4f, 0f);
        // From x 4 the end at 8 is 4 away, under the 5 of spawnCustomSequenceAheadOffset; from x 0
        // it was 8.
        Engine.Step(1f / 60f);
        Assert.Equal(4, terrain.keypoints.Length);
        Near(V(8f, 7f), terrain.keypoints[1].endPoint);
        // The second pass adds (4, 0) and (4, 2) from (8, 7), giving (12, 7) and then (16, 9).
        Near(V(16f, 9f), terrain.keypoints[3].endPoint);
        // Inserting keypoints does not draw them: at x 4 the camera is still 4 from x 8, beyond
        // the draw offset of 1.
        Assert.Empty(other.GetComponent<MeshFilter>().mesh.vertices);
        Camera.main.transform.position = V(7.5f, 0f);
        Engine.Step(1f / 60f);
        // Vertex 18 is the top of the tenth point, the end of the second pass.
        Near(V(16f, 9f), other.GetComponent<MeshFilter>().mesh.vertices[18]);
    }

    [Fact]
    public void GetTerrainBelow_AnswersHeightSlopeAndNormal()
    {
        // No frame is stepped: the static lookups answer from the terrain built here.
        Terrain();

        TerrainInfo flat = TerrainManager.GetTerrainBelow(V(2f, 8f));
        TerrainInfo slope = TerrainManager.GetTerrainBelow(V(6f, 0f));
        // The float overload takes only an x.
        TerrainInfo past = TerrainManager.GetTerrainBelow(20f);

        // Height is the point's y minus the terrain's y. On the flat that is 8 - 5 = 3. At x 6,
        // halfway up the SineInOut rise from 5 to 7, the terrain is at 6, so 0 - 6 = -6. Past x 8
        // nothing is found, and the position is the queried x at y 0.
        Assert.True(flat.found && slope.found && !past.found);
        Assert.Equal(3f, flat.height, 4);
        Near(V(2f, 5f), flat.position);
        Near(Vector3.right, flat.direction);
        Near(Vector3.up, flat.normal);
        Assert.Equal(-6f, slope.height, 4);
        // On the rise the direction points right and upward, and the normal is perpendicular to
        // it, tilted back to the left.
        Assert.True(slope.direction.x > 0f && slope.direction.y > 0.5f);
        Assert.Equal(0f, Vector3.Dot(slope.direction, slope.normal), 4);
        Assert.True(slope.normal.y > 0f && slope.normal.x < 0f);
        Near(V(20f, 0f), past.position);
    }

    [Fact]
    public void KeypointGenerator_ResetToIndexShiftsDown_ClearAfterIndexAndResetMoveBack()
    {
        TerrainManager terrain = Terrain();
        Engine.Step(1f / 60f);
        // A separate generator starting at (0, 0). Five keypoints of (1, 1) end at (1, 1) through
        // (5, 5), so keypoints[3] runs from (3, 3) to (4, 4).
        KeypointGenerator keypoints = new KeypointGenerator(Vector2.zero);
        for (int i = 0; i < 5; i++)
        {
            keypoints.Add(new Keypoint(1f, 1f, Shape.SineIn));
        }
        Keypoint third = keypoints[3];

        // Indices 0 to 2 are dropped, and 3 and 4 move down to 0 and 1 with their index fields
        // renumbered.
        keypoints.ResetToIndex(3);

        Assert.Equal(2, keypoints.Length);
        Assert.Same(third, keypoints[0]);
        Assert.Equal(1, keypoints[1].index);
        // The manager's index reads 0 after this reset.
        Assert.Equal(0, terrain.LastUsedKeypointIndex);
        keypoints.Add(new Keypoint(1f, 1f, Shape.SineIn));
        Assert.Equal(2, keypoints[2].index);
        // The next add takes index 2 and starts where the chain ended, at (5, 5).
        Near(V(5f, 5f), keypoints[2].startPoint);
        keypoints.ClearAfterIndex(0);
        Assert.Equal(1, keypoints.Length);
        // Only index 0 is kept, so the last used position falls back to that keypoint's end, (4,
        // 4).
        Near(V(4f, 4f), keypoints.LastUsedPosition);
        keypoints.Reset();
        keypoints.Add(new Keypoint(1f, 1f, Shape.SineIn));
        Assert.Equal(1, keypoints.Length);
        Assert.Equal(0, keypoints[0].index);
        // After Reset the chain restarts at the manager's keypointOrigin (0, 5), not at the (0, 0)
        // this generator was made with.
        Near(terrain.keypointOrigin, keypoints[0].startPoint);
    }

    [Fact]
    public void AddAndDeleteKeypoint_MakeTheListOnFirstAddAndRemoveByIndex()
    {
        // Default keypoints; only their identity is checked.
        Keypoint[] keys = { new Keypoint(), new Keypoint(), new Keypoint() };
        CustomMesh custom = Build<CustomMesh>("Custom", m => m.sequence = new CustomSequence());
        EasingMesh easing = Build<EasingMesh>("Easing", m => m.sequence = new CustomSequence());
        // Both sequences are created bare, and the first AddKeypoint gives each its list.
        foreach (Keypoint key in keys)
        {
            custom.AddKeypoint(key);
            easing.AddKeypoint(key);
        }

        // Index 1 is the middle key; the other two keep their order.
        custom.DeleteKeypoint(1);
        easing.DeleteKeypoint(1);

        Assert.Equal(new[] { keys[0], keys[2] }, custom.sequence.keypoints);
        Assert.Equal(new[] { keys[0], keys[2] }, easing.sequence.keypoints);
    }

    [Fact]
    public void CustomRenderer_DrawMesh_BuildsTheStrip_AnEmptyListKeepsIt()
    {
        CustomRenderer renderer = Build<CustomRenderer>("Custom", r =>
        {
            // The renderer draws the keypoints of the CustomMesh on its own object.
            r.gameObject.AddComponent<CustomMesh>().sequence = new CustomSequence();
            r.meshHeight = 3f;
            r.groundOffset = 0.25f;
        });
        CustomMesh custom = renderer.GetComponent<CustomMesh>();
        KeypointGenerator chain = new KeypointGenerator(V(0f, 1f));
        custom.AddKeypoint(new Keypoint(2f, 2f, Shape.SineOut) { vertexSegment = 1f });
        custom.AddKeypoint(new Keypoint(1f, -1f, Shape.SineOut) { vertexSegment = 0.5f });
        // Chained from (0, 1), the first keypoint ends at (2, 3) and the second at (3, 2).
        chain.Add(ref custom.sequence.keypoints);

        renderer.DrawMesh();
        custom.sequence.keypoints.Clear();
        // Drawing with an empty list keeps the earlier mesh, so the checks below see the first
        // draw.
        renderer.DrawMesh();

        Mesh mesh = renderer.GetComponent<MeshFilter>().mesh;
        Near(V(0f, 1f), mesh.vertices[0]);
        // The bottom sits meshHeight 3 under the top: 1 - 3 = -2.
        Near(V(0f, -2f), mesh.vertices[1]);
        // Points at x 0, 1, 2 and then 2, 2.5, 3 make 6 pairs; vertex 10 is the top of the sixth,
        // (3, 2).
        Near(V(3f, 2f), mesh.vertices[10]);
        Assert.Equal(new[] { 0, 2, 1, 1, 2, 3 }, mesh.triangles[..6]);
        // 5 gaps × 6 indices = 30.
        Assert.Equal(30, mesh.triangles.Length);
        Vector2[] edge = renderer.GetComponent<EdgeCollider2D>().points;
        Assert.Equal(6, edge.Length);
        // The collider runs groundOffset 0.25 below the top: 3 - 0.25 at x 2, and 2 - 0.25 at x 3.
        Near(V(2f, 2.75f), edge[2]);
        Near(V(3f, 1.75f), edge[5]);
    }
}
