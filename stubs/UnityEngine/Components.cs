// Stand-in for the Unity engine's built-in components: renderers, particle systems, colliders, canvas groups,
// sprites and textures. Nothing is drawn; the host's dump shows their state.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
    }

    /// <summary>A box in world space around the transform's position, for trigger checks.</summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public Vector3 size = Vector3.one;

        internal bool Overlaps(Collider other)
        {
            var a = transform.position;
            var b = other.transform.position;
            // Only x and y are compared, as the distance between centres against half the summed
            // sizes, so z, rotation and scale play no part, unlike Unity's colliders.
            return Math.Abs(a.x - b.x) * 2 < size.x + other.size.x && Math.Abs(a.y - b.y) * 2 < size.y + other.size.y;
        }
    }

    /// <summary>Alive while playing (duration, or for ever when looping) and for its lifetime after.</summary>
    public class ParticleSystem : Component
    {
        public bool playOnAwake = true;
        public bool loop;
        public float duration = 1;
        public float startLifetime = 1;
        float playedAt = -1, stoppedAt = -1;

        public bool isPlaying { get { return playedAt >= 0 && stoppedAt < 0 && (loop || Time.time < playedAt + duration); } }

        public void Play() { playedAt = Time.time; stoppedAt = -1; }

        public void Stop(bool withChildren = true)
        {
            foreach (var p in Systems(withChildren))
                if (p.isPlaying) p.stoppedAt = Time.time;
        }

        public bool IsAlive(bool withChildren = true)
        {
            return Systems(withChildren).Any(p => p.AliveSelf());
        }

        ParticleSystem[] Systems(bool withChildren)
        {
            return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
        }

        bool AliveSelf()
        {
            if (playedAt < 0) return false;
            if (stoppedAt < 0 && loop) return true;
            float end = stoppedAt >= 0 ? stoppedAt : playedAt + duration;
            return Time.time < end + startLifetime;
        }

        internal override void Activated() { if (playOnAwake) Play(); }
        internal override void Deactivated() { playedAt = stoppedAt = -1; }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        /// <summary>Reads the size from a PNG's header.</summary>
        public bool LoadImage(byte[] data)
        {
            // Only PNG data is accepted, and only its size is read; Unity's LoadImage also takes
            // JPG and decodes the pixels.
            if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
            width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
            height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            return true;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect };
        }
    }
}
