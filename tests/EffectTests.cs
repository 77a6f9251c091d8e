/*
 * Builds small scenes of engine objects inside TestHost(start: false), steps them with
 * PlayerLoop.RunFrame and compares the effect components' output with values worked out from the
 * frame count. With no target frame rate set, each frame adds 1/30 s to Time.time at its end. Fade
 * timings are therefore counted in frames: 1 s of fade-out is 30 frames and 0.5 s of fade-in is
 * 15. Private state (_phase, m_material) is read by reflection, so the tests depend on those field
 * names.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnStandard;
using Xunit;

/// <summary>Issue 10: the effect components Cloth, BuildingFadeOut and UnBloom over frames of the engine stand-in.</summary>
public class EffectTests
{
    /// <summary>
    /// Vertices with different x, y and z give each vertex a different wave phase; the two
    /// triangles share the edge 1-2.
    /// </summary>
    static Mesh Quad()
    {
        Mesh mesh = new Mesh();
        mesh.vertices = new[] { new Vector3(0, 0, 0), new Vector3(1, 0.5f, 0), new Vector3(0, 0, 2), new Vector3(1, 0.2f, 2) };
        mesh.triangles = new[] { 0, 2, 1, 1, 2, 3 };
        return mesh;
    }

    [Fact]
    public void Cloth_VerticesFollowTheWaveForTheTime()
    {
        using (new TestHost(start: false))
        {
            // The rest positions come from a fresh quad, because each Cloth rewrites its own mesh.
            Vector3[] rest = Quad().vertices;
            Cloth[] cloths = new Cloth[2];
            for (int k = 0; k < 2; k++)
            {
                GameObject go = new GameObject("cloth" + k);
                go.AddComponent<MeshFilter>().mesh = Quad();
                go.AddComponent<MeshCollider>();
                cloths[k] = go.AddComponent<Cloth>();
                // Going by the expected values below, the original form adds one sine of x+y+z
                // scaled by 0.4, and the other adds two sines of x+y and z+y scaled by 0.2 each.
                cloths[k].useOriginal = k == 1;
                cloths[k].scale = 0.4f;
                cloths[k].speed = 3f;
            }
            for (int frame = 0; frame < 4; frame++)
                PlayerLoop.RunFrame();
            // Time.time grows at the end of a frame, so the last Update saw one step less. After 4
            // frames, Time.time is 4/30 and t is 3/30 = 0.1.
            double t = Time.time - Time.deltaTime;
            for (int k = 0; k < 2; k++)
            {
                Mesh mesh = cloths[k].GetComponent<MeshFilter>().mesh;
                Vector3[] vertices = mesh.vertices;
                for (int i = 0; i < rest.Length; i++)
                {
                    Vector3 v = rest[i];
                    double y = v.y + (k == 1
                        ? Math.Sin(t * 3 + v.x + v.y + v.z) * 0.4
                        : Math.Sin(t * 3 + v.x + v.y) * 0.2 + Math.Sin(t * 3 + v.z + v.y) * 0.2);
                    // Compared to 4 decimal places, since the vertices are floats.
                    Assert.Equal(y, vertices[i].y, 4);
                    Assert.Equal(v.x, vertices[i].x);
                    Assert.Equal(v.z, vertices[i].z);
                }
                Assert.Equal(rest.Length, mesh.normals.Length);
                // After these frames, each cloth's GameObject has no MeshCollider left.
                Assert.Null(cloths[k].GetComponent<MeshCollider>());
            }
        }
    }

    /// <summary>
    /// A camera tagged MainCamera looks at a building 10 units ahead, which has two Building
    /// materials. The fader faces the building with a 1 s fade-out and a 0.5 s fade-in.
    /// </summary>
    sealed class Scene
    {
        public BuildingFadeOut Fade;
        public GameObject Target;
        public Renderer Renderer;

        public Scene()
        {
            GameObject cam = new GameObject("camera");
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();
            Target = new GameObject("building");
            Target.transform.position = new Vector3(0, 0, 10);
            Renderer = Target.AddComponent<MeshRenderer>();
            Renderer.sharedMaterials = new[] { new Material(Shader.Find("Building")), new Material(Shader.Find("Building")) };
            GameObject holder = new GameObject("fader");
            // The holder stays inactive while Target, collider and timings are filled in, and is
            // switched on only at the end.
            holder.SetActive(false);
            Fade = holder.AddComponent<BuildingFadeOut>();
            Fade.Target = Target;
            Fade.collider = Target.AddComponent<BoxCollider>();
            Fade.FadeoutZoom = new Vector2(1, 1);
            Fade.fadeouttime = 1f;
            Fade.resumetime = 0.5f;
            holder.SetActive(true);
        }

        /// <summary>
        /// Material 1 is read through materials, not sharedMaterials.
        /// </summary>
        public float EndValue { get { return Renderer.materials[1].GetFloat("_EndValue"); } }
        /// <summary>
        /// Reads the private _phase by reflection, as text.
        /// </summary>
        public string Phase { get { return typeof(BuildingFadeOut).GetField("_phase", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Fade).ToString(); } }

        public void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                PlayerLoop.RunFrame();
        }
    }

    [Fact]
    public void BuildingFadeOut_FadesOutInViewAndBackWhenItLeaves()
    {
        using (new TestHost(start: false))
        {
            Scene s = new Scene();
            Assert.Equal(3200, s.Renderer.sharedMaterials[0].renderQueue);

            s.Frames(6);
            Assert.Equal("StartFadeOut", s.Phase);
            // After 6 of the 30 fade-out frames, the value is 0.2 + 0.8 × 24/30 = 0.84.
            Assert.Equal(0.2f + 0.8f * (1 - 6 / 30f), s.EndValue, 4);
            s.Frames(26);
            // At 32 frames the 30-frame fade-out is over, and the value rests at its floor of 0.2.
            Assert.Equal("Invisible", s.Phase);
            Assert.Equal(0.2f, s.EndValue, 3);

            // Beyond Far (25) it leaves the shortened volume though the camera still sees it.
            s.Target.transform.position = new Vector3(0, 0, 40);
            s.Frames(3);
            Assert.Equal("StartFadeIn", s.Phase);
            // Fade-in runs over 15 frames: after 3, the value is 0.2 + 0.8 × 3/15 = 0.36.
            Assert.Equal(0.2f + 0.8f * 3 / 15f, s.EndValue, 4);
            s.Frames(13);
            // The value reaches 1 within the 15 frames, but the phase only reads Normal after one
            // more frame.
            Assert.Equal(1f, s.EndValue, 3);
            s.Frames(1);
            Assert.Equal("Normal", s.Phase);
            // Out of view, the building stays Normal at full value.
            s.Frames(3);
            Assert.Equal("Normal", s.Phase);
            Assert.Equal(1f, s.EndValue, 3);
        }
    }

    [Fact]
    public void BuildingFadeOut_ReentryDuringFadeInRestartsTheFullFadeOut()
    {
        using (new TestHost(start: false))
        {
            Scene s = new Scene();
            s.Frames(32);
            // Moving it up to y = 30 starts the fade-in, as the next assertions show.
            s.Target.transform.position = new Vector3(0, 30, 10);
            s.Frames(5);
            Assert.Equal("StartFadeIn", s.Phase);
            // 0.2 + 0.8 × 5/15 ≈ 0.467.
            Assert.Equal(0.2f + 0.8f * 5 / 15f, s.EndValue, 4);

            s.Target.transform.position = new Vector3(0, 0, 10);
            s.Frames(1);
            Assert.Equal("StartFadeOut", s.Phase);
            // Coming back restarts from the top: 0.2 + 0.8 × 29/30 ≈ 0.973, not from the 0.467
            // reached during fade-in.
            Assert.Equal(0.2f + 0.8f * (1 - 1 / 30f), s.EndValue, 4);
            // 32 frames after re-entry, longer than the 30-frame fade-out.
            s.Frames(31);
            Assert.Equal("Invisible", s.Phase);
        }
    }

    static UnBloom Bloom(bool small)
    {
        GameObject go = new GameObject("camera");
        UnBloom bloom = go.AddComponent<UnBloom>();
        bloom.UseBloomSmall = small;
        bloom.BloomThreshold = 0.8f;
        bloom.BloomIntensity = 1.5f;
        bloom.Bloom1Tint = new Color(1, 0.5f, 0.25f, 1);
        bloom.SceneColorTint = new Color(0.9f, 0.9f, 1, 1);
        return bloom;
    }

    static Material MaterialOf(UnBloom bloom)
    {
        return (Material)typeof(UnBloom).GetField("m_material", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(bloom);
    }

    [Fact]
    public void UnBloom_WithoutItsShaderDisablesItselfWithTheWarning()
    {
        using (TestHost host = new TestHost(start: false))
        {
            // Makes Shader.Find fail for the effect's shader name.
            Shader.missing.Add("Hidden/UnStandard/UnBloom");
            UnBloom bloom = Bloom(true);
            // One frame is enough for Start to check the shader and turn the component off.
            PlayerLoop.RunFrame();
            Assert.False(bloom.enabled);
            Assert.True(host.Has("Auto Disabled. Check 'Hidden/UnStandard/UnBloom' shader"));
            Assert.Null(MaterialOf(bloom));
            // Nothing is left allocated, and the camera's target is untouched.
            Assert.Equal(0, RenderTexture.temporaryCount);
            Assert.Null(bloom.GetComponent<Camera>().targetTexture);
        }
    }

    [Fact]
    public void UnBloom_RunsItsPassesOverTemporariesAndReleasesThem()
    {
        using (new TestHost(start: false))
        {
            UnBloom small = Bloom(true), full = Bloom(false);
            PlayerLoop.RunFrame();
            PlayerLoop.RunFrame();
            // Two frames with no temporaries left: each frame releases all it takes.
            Assert.Equal(0, RenderTexture.temporaryCount);
            foreach (UnBloom bloom in new[] { small, full })
            {
                Material m = MaterialOf(bloom);
                Assert.True(bloom.enabled);
                Assert.Null(bloom.GetComponent<Camera>().targetTexture);
                // The threshold travels in the x component only.
                Assert.Equal(new Vector4(0.8f, 0, 0, 0), m.GetVector("BloomThreshold"));
                Assert.Equal((Vector4)bloom.SceneColorTint, m.GetVector("SceneColorTint"));
                // Both paths end on a quarter-size texture: 1280 x 720 gives 320 x 180.
                Assert.Equal(new Vector4(320, 180, 1 / 320f, 1 / 180f), m.GetVector("PostprocessInput0Size"));
                Texture glow = m.GetTexture(Shader.PropertyToID("_Bloom"));
                Assert.Equal(320, glow.width);
                // The _Bloom texture is a released temporary: by Unity's rules it compares equal
                // to null, while the reference still reports width 320.
                Assert.True(glow == null);
            }
            Material ms = MaterialOf(small), mf = MaterialOf(full);
            // The small path's down-scale, 5.28, is twice the full path's 2.64. Its color factor
            // is 3, against the full path's 1.5, which equals BloomIntensity.
            Assert.Equal(5.28f, ms.GetFloat("BloomDownScale"));
            Assert.Equal((Vector4)(small.Bloom1Tint * 0.5f * 3f), ms.GetVector("BloomColor"));
            Assert.Equal(2.64f, mf.GetFloat("BloomDownScale"));
            Assert.Equal(1.32f, mf.GetFloat("BloomUpScales"), 5);
            Assert.Equal((Vector4)(full.Bloom1Tint * 0.5f * 1.5f), mf.GetVector("BloomColor"));
            // The full path also fills an eighth-size texture: 1280 × 720 gives 160 × 90.
            Assert.Equal(new Vector4(160, 90, 1 / 160f, 1 / 90f), mf.GetVector("PostprocessInput2Size"));
        }
    }
}
