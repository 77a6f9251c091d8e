/*
 * Adds bloom to a game camera through PostEffectsBase. OnPreRender sends the camera's rendering
 * into a screen-sized half-float temporary. OnPostRender puts back the camera's own target, then
 * calls OnRenderImageImpl, which builds a bloom texture with Bloom and composites it with shader
 * pass 0. Bloom downsamples the frame through a chain of smaller temporaries and upsamples back,
 * passing textures and sizes to the shader through the Uniforms IDs. The shared target and
 * oldActive fields mean OnPreRender must run before OnPostRender for the same camera. Scene-view
 * cameras skip both steps.
 */
using System;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

namespace UnStandard
{
	[RequireComponent (typeof(Camera))]
	[ImageEffectAllowedInSceneView]
	[ExecuteInEditMode]
    [AddComponentMenu("UnBloom")]
	public class UnBloom : PostEffectsBase
	{
		/// <summary>
		/// Each shader property name is turned into an ID once, so the per-frame Set calls skip the
		/// string lookup.
		/// </summary>
		static class Uniforms {
			internal static readonly int _Bloom = Shader.PropertyToID ("_Bloom");
			internal static readonly int SceneColorTint = Shader.PropertyToID ("SceneColorTint");
            
			internal static readonly int BloomThreshold = Shader.PropertyToID ("BloomThreshold");
			internal static readonly int BloomDownScale = Shader.PropertyToID ("BloomDownScale");
			internal static readonly int BloomColor = Shader.PropertyToID ("BloomColor");
			internal static readonly int BloomColor2 = Shader.PropertyToID ("BloomColor2");
			internal static readonly int BloomUpScales = Shader.PropertyToID ("BloomUpScales");
			internal static readonly int BloomTintA = Shader.PropertyToID ("BloomTintA");
			internal static readonly int BloomTintB = Shader.PropertyToID ("BloomTintB");


			/// <summary>
			/// Textures bound under these names are sampled by the pass alongside the Blit source.
			/// </summary>
			internal static readonly int PostprocessInput1 = Shader.PropertyToID ("PostprocessInput1");
			internal static readonly int PostprocessInput2 = Shader.PropertyToID ("PostprocessInput2");

			/// <summary>
			/// Each size vector holds (width, height, 1/width, 1/height), filled in by the
			/// SetTexture helpers.
			/// </summary>
			internal static readonly int PostprocessInput0Size = Shader.PropertyToID ("PostprocessInput0Size");
			internal static readonly int PostprocessInput1Size = Shader.PropertyToID ("PostprocessInput1Size");
			internal static readonly int PostprocessInput2Size = Shader.PropertyToID ("PostprocessInput2Size");
		}

		/// <summary>
		/// Found by name once in CheckResources. m_material is built from it and destroyed in
		/// OnDisable.
		/// </summary>
		Shader m_shader;

		Material m_material;

		/// <summary>
		/// Of these values, only FINAL_OUTPUT_HALF has a case in Bloom. Any other value that is not
		/// DEBUG_NONE only reallocates DebugRenderTexture.
		/// </summary>
		public enum DEBUG_RT
		{
			DEBUG_NONE = 0,
			FINAL_OUTPUT_HALF  = 1,
			BLOOM_SETUP  = 2,
			BLOOM_DOWNSAMPLE2 = 3,
			BLOOM_DOWNSAMPLE3 = 4,
			BLOOM_DOWNSAMPLE4 = 5,
			BLOOM_DOWNSAMPLE5 = 6,
			BLOOM_UPSAMPLE4 = 7,
			BLOOM_UPSAMPLE3 = 8,
			BLOOM_UPSAMPLE2 = 9,
			BLOOM_SUNMERG = 10,
		}

        public DEBUG_RT DebugRT = DEBUG_RT.DEBUG_NONE;
        RenderTexture DebugRenderTexture;

		/// <summary>
		/// Set in OnPreRender and read in OnPostRender within a single camera render.
		/// </summary>
		RenderTexture oldActive;
		RenderTexture target;

		[ColorUsageAttribute( false, true, 0.0f, 1.0f, 0.125f, 3.0f )] public Color SceneColorTint = Color.white;

		[Space]

		public bool UseBloomSmall = true;
		[Range(0f,8f)] public float BloomIntensity = 1.0f;
		/// <summary>
		/// The range lets the threshold go below zero. Only its x component reaches the shader.
		/// </summary>
		[Range(-1f,8f)] public float BloomThreshold = 1.0f;
		[ColorUsageAttribute( false, true, 0.0f, 1.0f, 0.125f, 3.0f )] public Color Bloom1Tint = Color.gray;
		[ColorUsageAttribute( false, true, 0.0f, 1.0f, 0.125f, 3.0f )] public Color Bloom2Tint = Color.gray;
		[ColorUsageAttribute( false, true, 0.0f, 1.0f, 0.125f, 3.0f )] public Color Bloom3Tint = Color.gray;
		[ColorUsageAttribute( false, true, 0.0f, 1.0f, 0.125f, 3.0f )] public Color Bloom4Tint = Color.gray;
		[ColorUsageAttribute( false, true, 0.0f, 1.0f, 0.125f, 3.0f )] public Color Bloom5Tint = Color.gray;

		/// <summary>
		/// Looks up the shader only while m_shader is null, and marks the effect unsupported if the
		/// lookup fails. Returns isSupported, which OnRenderImageImpl uses to fall back to a plain
		/// copy.
		/// </summary>
		public override bool CheckResources()
		{
			CheckSupport (false, true);

			if (m_shader == null) {
                m_shader = Shader.Find ("Hidden/UnStandard/UnBloom");
                if (m_shader == null) {
				    Debug.LogWarning ("Auto Disabled. Check 'Hidden/UnStandard/UnBloom' shader");
				    NotSupported();
			    }
            }

			m_material = CheckShaderAndCreateMaterial (m_shader, m_material);

			if (!isSupported)
				ReportAutoDisable ();
            return isSupported;
		}

		void OnDisable() 
        {
			if (m_material)
				DestroyImmediate (m_material);
		}

		/// <summary>
		/// This overload sets only the size vector. It is used for the texture that Blit binds as
		/// its own source, so no named texture property is needed.
		/// </summary>
		void SetTexture (Material material, Texture tex, int sizePropertyID)
		{
			material.SetVector (sizePropertyID, new Vector4 (tex.width, tex.height, 1.0f / tex.width, 1.0f / tex.height));
		}

		void SetTexture (Material material, int propertyID, Texture tex, int sizePropertyID)
		{
			material.SetTexture (propertyID, tex);
			material.SetVector (sizePropertyID, new Vector4 (tex.width, tex.height, 1.0f / tex.width, 1.0f / tex.height));
		}

        /// <summary>
        /// Returns a quarter-resolution temporary that the caller must release. For example, a
        /// 1920x1080 source gives tBaseTex1 at 480x270. Integer division truncates, so 1080/64
        /// gives 16, not 16.875.
        /// </summary>
        RenderTexture Bloom(RenderTexture source)
        {
            if( DebugRT != DEBUG_RT.DEBUG_NONE )
            {
                // The previous frame's temporary is given back before the next is taken; only
                // FINAL_OUTPUT_HALF writes into it.
                RenderTexture.ReleaseTemporary(DebugRenderTexture);
                DebugRenderTexture = RenderTexture.GetTemporary(source.width, source.height);
                
                switch(DebugRT)
                {
                    case DEBUG_RT.FINAL_OUTPUT_HALF:
                    {
                        // The debug material is created and destroyed within the same call, so
                        // nothing leaks across frames.
                        Material mat = new Material(Shader.Find ("Hidden/BlitCopy"));
                        mat.SetVector("_Color",Color.gray);
                        Graphics.Blit(source, DebugRenderTexture, mat);
                        mat.SetVector("_Color",Color.white);
                        DestroyImmediate(mat);
                    }  
                    break;    
                }
            }

            
            int width = source.width;
			int height = source.height;

			// Set before the first Blit from the full-resolution source.
			m_material.SetVector (Uniforms.BloomThreshold, new Vector4 (BloomThreshold, 0.0f, 0.0f, 0.0f));

			RenderTexture tBaseTex1 = RenderTexture.GetTemporary (width / 4, height / 4, 0, source.format);
			tBaseTex1.filterMode = FilterMode.Bilinear;
			m_material.SetVector (Uniforms.PostprocessInput0Size, new Vector4 (source.width, source.height, 1.0f / source.width, 1.0f / source.height));

			// The first step picks prefilter pass 2 for the small bloom and pass 1 for the full
			// chain. Both write the quarter-resolution tBaseTex1.
			if (UseBloomSmall) {
				Graphics.Blit (source, tBaseTex1, m_material, 2);
			} else {
				Graphics.Blit (source, tBaseTex1, m_material, 1);
			}
			if (UseBloomSmall) {
				// The downsample pass 3 gets twice the BloomDownScale here (5.28) as in the full
				// chain (2.64).
				m_material.SetFloat (Uniforms.BloomDownScale, 5.28f);
				RenderTexture tBaseTex2 = RenderTexture.GetTemporary (width / 8, height / 8, 0, source.format);
				tBaseTex2.filterMode = FilterMode.Bilinear;
				// The size is bound before each Blit because the pass reads the source size from
				// PostprocessInput0Size, not from the texture.
				SetTexture (m_material, tBaseTex1, Uniforms.PostprocessInput0Size);
				Graphics.Blit (tBaseTex1, tBaseTex2, m_material, 3);

				// The small path doubles the intensity, and Bloom1Tint gets half of that. At
				// BloomIntensity 1, Bloom1Tint is scaled by 1 and Bloom2Tint by 2.
				float bloomIntensity = BloomIntensity * 2.0f;
				m_material.SetVector (Uniforms.BloomColor, Bloom1Tint * 0.5f * bloomIntensity);
				m_material.SetVector (Uniforms.BloomColor2, Bloom2Tint * bloomIntensity);

				RenderTexture tBaseTex3 = RenderTexture.GetTemporary (width / 4, height / 4, 0, source.format);
				tBaseTex3.filterMode = FilterMode.Bilinear;
				m_material.SetTexture (Uniforms.PostprocessInput1, tBaseTex2);
				SetTexture (m_material, tBaseTex1, Uniforms.PostprocessInput0Size);
				// Pass 6 combines tBaseTex1, the Blit source, with the eighth-resolution tBaseTex2
				// bound as PostprocessInput1. The result is at quarter resolution.
				Graphics.Blit (tBaseTex1, tBaseTex3, m_material, 6);

				// Release the temporary buffers
				RenderTexture.ReleaseTemporary (tBaseTex2);
				// tBaseTex3 is not released here because it is the return value.
				RenderTexture.ReleaseTemporary (tBaseTex1);

				return tBaseTex3;
			} else {
				// The full chain downsamples four times with pass 3, each step halving the size:
				// /8, /16, /32, /64.
				m_material.SetFloat (Uniforms.BloomDownScale, 2.64f);
				RenderTexture tBaseTex2 = RenderTexture.GetTemporary (width / 8, height / 8, 0, source.format);
				tBaseTex2.filterMode = FilterMode.Bilinear;
				SetTexture (m_material, tBaseTex1, Uniforms.PostprocessInput0Size);


				Graphics.Blit (tBaseTex1, tBaseTex2, m_material, 3);
				RenderTexture tBaseTex3 = RenderTexture.GetTemporary (width / 16, height / 16, 0, source.format);
				tBaseTex3.filterMode = FilterMode.Bilinear;
				SetTexture (m_material, tBaseTex2, Uniforms.PostprocessInput0Size);


				Graphics.Blit (tBaseTex2, tBaseTex3, m_material, 3);
				RenderTexture tBaseTex4 = RenderTexture.GetTemporary (width / 32, height / 32, 0, source.format);
				tBaseTex4.filterMode = FilterMode.Bilinear;
				SetTexture (m_material, tBaseTex3, Uniforms.PostprocessInput0Size);


				Graphics.Blit (tBaseTex3, tBaseTex4, m_material, 3);
				RenderTexture tBaseTex5 = RenderTexture.GetTemporary (width / 64, height / 64, 0, source.format);
				tBaseTex5.filterMode = FilterMode.Bilinear;
				SetTexture (m_material, tBaseTex4, Uniforms.PostprocessInput0Size);


				Graphics.Blit (tBaseTex4, tBaseTex5, m_material, 3);
				// This comes to 1.32 for every upsample pass.
				float bloomUpScale = 2.0f - 0.68f;
				m_material.SetFloat (Uniforms.BloomUpScales, bloomUpScale);
				float bloomIntensity = BloomIntensity;
				// The first upsample merges /32 with /64, with Bloom4Tint and Bloom5Tint each
				// scaled by intensity/8.
				m_material.SetColor (Uniforms.BloomTintA, Bloom4Tint * bloomIntensity * 0.125f);
				m_material.SetColor (Uniforms.BloomTintB, Bloom5Tint * bloomIntensity * 0.125f);
				RenderTexture tBaseTex4up = RenderTexture.GetTemporary (width / 32, height / 32, 0, source.format);
				tBaseTex4up.filterMode = FilterMode.Bilinear;
				// For each upsample, the coarser result goes in PostprocessInput1 and the finer
				// level is the Blit source for pass 4.
				SetTexture (m_material, Uniforms.PostprocessInput1, tBaseTex5, Uniforms.PostprocessInput1Size);
				SetTexture (m_material, tBaseTex4, Uniforms.PostprocessInput0Size);
				Graphics.Blit (tBaseTex4, tBaseTex4up, m_material, 4);
				m_material.SetColor (Uniforms.BloomTintA, Bloom3Tint * bloomIntensity * 0.125f);
				// From the /16 step on, TintB is fixed at white/8. The coarser input has already
				// been tinted in the step before.
				m_material.SetColor (Uniforms.BloomTintB, Color.white * 0.125f);
				RenderTexture tBaseTex3up = RenderTexture.GetTemporary (width / 16, height / 16, 0, source.format);
				tBaseTex3up.filterMode = FilterMode.Bilinear;
				SetTexture (m_material, Uniforms.PostprocessInput1, tBaseTex4up, Uniforms.PostprocessInput1Size);
				SetTexture (m_material, tBaseTex3, Uniforms.PostprocessInput0Size);
				Graphics.Blit (tBaseTex3, tBaseTex3up, m_material, 4);
				// Bloom2Tint gets an extra half on top of intensity/8.
				m_material.SetColor (Uniforms.BloomTintA, Bloom2Tint * bloomIntensity * 0.5f * 0.125f);
				m_material.SetColor (Uniforms.BloomTintB, Color.white * 0.125f);
				RenderTexture tBaseTex2up = RenderTexture.GetTemporary (width / 8, height / 8, 0, source.format);
				tBaseTex2up.filterMode = FilterMode.Bilinear;
				SetTexture (m_material, Uniforms.PostprocessInput1, tBaseTex3up, Uniforms.PostprocessInput1Size);
				SetTexture (m_material, tBaseTex2, Uniforms.PostprocessInput0Size);
				Graphics.Blit (tBaseTex2, tBaseTex2up, m_material, 4);
				m_material.SetVector (Uniforms.BloomColor, Bloom1Tint * 0.5f * bloomIntensity);


				RenderTexture tBaseTex1up = RenderTexture.GetTemporary (width / 4, height / 4, 0, source.format);
				tBaseTex1up.filterMode = FilterMode.Bilinear;
				// Pass 5 takes all its inputs from properties: tBaseTex2up in PostprocessInput2
				// and tBaseTex1 in PostprocessInput1. Because of this the Blit source is null and
				// PostprocessInput0Size carries the destination's size.
				SetTexture (m_material, Uniforms.PostprocessInput2, tBaseTex2up, Uniforms.PostprocessInput2Size);
				SetTexture (m_material, Uniforms.PostprocessInput1, tBaseTex1, Uniforms.PostprocessInput1Size);
				SetTexture (m_material, tBaseTex1up, Uniforms.PostprocessInput0Size);
				Graphics.Blit (null, tBaseTex1up, m_material, 5); // none


				// Release the temporary buffers
				RenderTexture.ReleaseTemporary (tBaseTex2);
				RenderTexture.ReleaseTemporary (tBaseTex3);
				RenderTexture.ReleaseTemporary (tBaseTex4);
				RenderTexture.ReleaseTemporary (tBaseTex5);
				RenderTexture.ReleaseTemporary (tBaseTex4up);
				RenderTexture.ReleaseTemporary (tBaseTex3up);
				RenderTexture.ReleaseTemporary (tBaseTex2up);
				RenderTexture.ReleaseTemporary (tBaseTex1);

				return tBaseTex1up;
			}
		}

        /// <summary>
        /// Allocates a 24-bit-depth ARGBHalf target the size of the screen. The camera renders into
        /// it in place of its usual target.
        /// </summary>
        internal void OnPreRender() {
            if ( Camera.current.cameraType != CameraType.SceneView ) {
                target = RenderTexture.GetTemporary( Screen.width, Screen.height, 24, RenderTextureFormat.ARGBHalf );
                // Saves the camera's own target so OnPostRender can restore it and composite into
                // it. A null target means the screen.
                oldActive = Camera.current.targetTexture;
                Camera.current.targetTexture = target;
            }
        }

        internal void OnPostRender() {
            if ( Camera.current.cameraType != CameraType.SceneView ) {
                // The original target is put back before compositing, so pass 0 writes to where
                // the camera would have drawn. The temporary is released only after it has been
                // read.
                Camera.current.targetTexture = oldActive;
                OnRenderImageImpl( target, oldActive );
                RenderTexture.ReleaseTemporary( target );
            }
        }

		/// <summary>
		/// When resources are not available, the frame is copied straight through. Otherwise the
		/// bloom texture is bound as _Bloom, SceneColorTint is applied in pass 0, and the bloom
		/// temporary is released afterward.
		/// </summary>
		void OnRenderImageImpl (RenderTexture source, RenderTexture destination)
		{
			if (CheckResources () == false) {
				Graphics.Blit (source, destination);
				return;
			}

			RenderTexture tmp = Bloom (source);
			m_material.SetTexture (Uniforms._Bloom, tmp);
			m_material.SetVector (Uniforms.SceneColorTint, SceneColorTint);
			Graphics.Blit (source, destination, m_material, 0);

			RenderTexture.ReleaseTemporary (tmp);
		}

		
	}
}
