/*
 * Keeps one material per shader path, so repeated requests for the same post-effect shader share a
 * single instance. Get builds the material on the first request and returns the cached one after
 * that. Dispose destroys every cached material and empties the dictionary, so a later Get builds
 * fresh ones.
 */
using System;
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine.PostProcessing
{
    /// <summary>
    /// A custom material pool that automatically instantiates everything required and makes
    /// sure no duplicates exist at runtime.
    /// </summary>
    public sealed class MaterialFactory : IDisposable
    {
        /// <summary>
        /// Keyed by the full shader path passed to Get; each value is the only material built for
        /// that path since the last Dispose.
        /// </summary>
        Dictionary<string, Material> m_Materials;

        /// <summary>
        /// Class constructor.
        /// </summary>
        public MaterialFactory()
        {
            m_Materials = new Dictionary<string, Material>();
        }

        /// <summary>
        /// Gets a temporary material. Always release materials once you're done using them.
        /// </summary>
        /// <param name="shaderName">Full path to the shader.</param>
        /// <returns>A new material.</returns>
        public Material Get(string shaderName)
        {
            if (!m_Materials.TryGetValue(shaderName, out var mat))
            {
                var shader = Shader.Find(shaderName);

                if (shader == null)
                {
                    // Nothing is cached when the shader is missing, so a later call with the same
                    // name searches again.
                    throw new ArgumentException(string.Format("Shader not found ({0})", shaderName));
                }

                mat = new Material(shader)
                {
                    name = string.Format("PostFX - {0}", shaderName.Substring(shaderName.LastIndexOf("/") + 1)),
                    hideFlags = HideFlags.HideAndDontSave
                };

                m_Materials.Add(shaderName, mat);
            }

            return mat;
        }

        /// <summary>
        /// Clears any temporary resources.
        /// </summary>
        public void Dispose()
        {
            foreach (var mat in m_Materials)
            {
                // Discard material
                GraphicsUtils.Destroy(mat.Value);
            }

            m_Materials.Clear();
        }
    }
}
