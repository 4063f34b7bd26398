/*
 * Caches one Material per shader name, creating it on first request, and destroys all of them on
 * Dispose.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine.PostProcessing
{
    public sealed class MaterialFactory : IDisposable
    {
        Dictionary<string, Material> m_Materials;

        public MaterialFactory()
        {
            m_Materials = new Dictionary<string, Material>();
        }

        public Material Get(string shaderName)
        {
            Material material;

            // Later calls with the same name return the cached material.
            if (!m_Materials.TryGetValue(shaderName, out material))
            {
                var shader = Shader.Find(shaderName);
                // Throws ArgumentException when no shader has that name.
                if (shader == null)
                    throw new ArgumentException(string.Format("Shader not found ({0})", shaderName));

                // The name is the text after the last slash; with no slash LastIndexOf gives -1,
                // so the whole name is used. Example: "Hidden/Post FX/Bloom" gives "PostFX -
                // Bloom".
                var shaderPath = shaderName.Substring(shaderName.LastIndexOf("/") + 1);

                // DontSave keeps the material out of saved scenes and asset unloading, so Dispose
                // is what releases it.
                material = new Material(shader)
                {
                    name = string.Format("PostFX - {0}", shaderPath),
                    hideFlags = HideFlags.DontSave
                };

                m_Materials.Add(shaderName, material);
            }

            return material;
        }

        public void Dispose()
        {
            foreach (var pair in m_Materials)
                GraphicsUtils.Destroy(pair.Value);

            // Clearing after destroying lets the factory be reused with fresh materials.
            m_Materials.Clear();
        }
    }
}
