// Stand-in for the Unity engine (not Unity's code): textures, materials, sound, animation, particles
// and the camera keep only the state the scripts set and read; sounds are printed, not played.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture { }

	public class AudioClip : Object { }

	public class Material : Object
	{
		internal readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public Color color = new Color(1, 1, 1, 1);
		public Vector2 mainTextureOffset;

		internal Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTextureOffset = source.mainTextureOffset;
			textures = new Dictionary<string, Texture>(source.textures);
		}

		internal Material() { }

		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material shared;
		bool instanced;

		public Material sharedMaterial { get { return shared; } set { shared = value; instanced = false; } }

		/// <summary>This renderer's own copy of the shared material, made on first use.</summary>
		public Material material
		{
			get
			{
				if (!instanced) { shared = shared == null ? new Material() : new Material(shared); instanced = true; }
				return shared;
			}
			set { shared = value; instanced = true; }
		}
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1, pitch = 1;
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Engine.Report("play: " + (clip == null ? "nothing" : clip.name) + (loop ? " (loop)" : ""));
		}

		public void Stop() { isPlaying = false; }

		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { Engine.Report("sound: " + (clip == null ? "nothing" : clip.name)); }
	}

	public class Animation : Behaviour
	{
		internal string playing;
		/// <summary>
		/// Any name counts as played in this stub, while Unity returns false when there is no clip
		/// of that name to play.
		/// </summary>
		public bool Play(string animation) { playing = animation; return true; }
		public bool IsPlaying(string name) { return playing == name; }
	}

	public class ParticleSystem : Component
	{
		public float startSize = 1, gravityModifier;
		public bool enableEmission = true;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public enum ParticleSystemRenderMode { Billboard }

	public class ParticleSystemRenderer : Renderer
	{
		public ParticleSystemRenderMode renderMode;
	}

	public enum TransparencySortMode { Perspective }

	public class Camera : Behaviour
	{
		public TransparencySortMode transparencySortMode;

		/// <summary>The first active camera tagged MainCamera.</summary>
		public static Camera main
		{
			// The Camera component's enabled flag is not checked here, unlike Unity's Camera.main,
			// which returns only an enabled camera.
			get { return Engine.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}
	}
}
