/*
 * Creates one Material per shader name on first request and reuses it afterwards. Dispose destroys
 * every cached material and empties the cache, so later requests build new ones.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine.PostProcessing {

	public sealed class MaterialFactory : IDisposable {

		private Dictionary<string, Material> m_Materials;

		public MaterialFactory() {
			m_Materials = new Dictionary<string, Material>();
		}

		public Material Get(string shaderName) {
			Material material;
			if (!m_Materials.TryGetValue(shaderName, out material)) {
				Shader shader = Shader.Find(shaderName);
				if (shader == null) {
					// An unknown shader name throws, and nothing is cached.
					throw new ArgumentException(string.Format("Shader not found ({0})", shaderName));
				}
				// The name keeps the part after the last '/', so "Hidden/Post FX/Bloom" becomes
				// "PostFX - Bloom"; a name without '/' is kept whole.
				material = new Material(shader) {
					name = string.Format("PostFX - {0}", shaderName.Substring(shaderName.LastIndexOf("/") + 1)),
					hideFlags = HideFlags.DontSave
				};
				m_Materials.Add(shaderName, material);
			}
			return material;
		}

		public void Dispose() {
			foreach (Material material in m_Materials.Values) {
				GraphicsUtils.Destroy(material);
			}
			m_Materials.Clear();
		}
	}
}
