// Stand-in of Unity's Material: shader properties are accepted and dropped.
namespace UnityEngine
{
    public class Material : Object
    {
        public Material(Shader shader) { this.shader = shader; }
        public Shader shader { get; set; }
        public void SetVector(string propertyName, Vector4 vector) { }
        public void SetTexture(string propertyName, Texture texture) { }
        public void SetTextureScale(string propertyName, Vector2 scale) { }
        public void SetFloat(string propertyName, float value) { }
    }
}
