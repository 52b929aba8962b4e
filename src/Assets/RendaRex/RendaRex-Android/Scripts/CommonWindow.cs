/*
 * Sets the render queue on the materials of all particle systems under this object, which controls
 * when they draw relative to other materials.
 */
using UnityEngine;

public class ChangeParticleRenderQueue : pvz_monobase {

    public void ChangeRenderQueue(int renderQueue)
    {
        var particleSx = base.gameObject.GetComponentsInChildren<ParticleSystem>();
        if (particleSx != null)
        {
            foreach (var item in particleSx)
            {
                // sharedMaterial changes the material asset itself, so every renderer that uses it
                // also gets the new queue.
                item.gameObject.renderer.sharedMaterial.renderQueue = renderQueue;
            }
        }
    }
}
