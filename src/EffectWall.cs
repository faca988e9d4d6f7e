/*
 * Points the emission shape of each assigned particle system at one mesh, so the listed effects
 * emit particles over that mesh.
 */
using UnityEngine;

public class EffectWall : Singleton<EffectWall>
{
    public ParticleSystem[] particleSystems;

    public void SetMesh(Mesh mesh)
    {
        for (int i = 0; i < particleSystems.Length; i++)
        {
            ParticleSystem.ShapeModule shape = particleSystems[i].shape;
            shape.enabled = true;
            shape.shapeType = ParticleSystemShapeType.Mesh;
            shape.mesh = mesh;
        }
    }
}
