/*
 * Keeps one process-wide SystemImpl that starts and stops the effect subsystems together and
 * builds effects from loaded resources. Initialize sets its flag and then initializes the vertex,
 * resource, render-state, model-renderer and profile managers, and Finalize_ disposes them in that
 * same order. Dispose also drops the static instance, so the next instance() call makes a new one.
 * CreateEffect asserts that Initialize has run, passes the current maximum generate scale to the
 * new effect, and returns null when the effect's initialization fails.
 */
using System;

namespace Fenvarex
{
    public partial class EffectSystem
    {
        public class SystemImpl : IDisposable
        {
            private static SystemImpl instance_ = null;

            public static SystemImpl instance()
            {
                if (instance_ == null)
                {
                    instance_ = new SystemImpl();
                }

                return instance_;
            }

            public void initialize()
            {
            }

            public SystemImpl()
            {
                is_initialized_ = false;
                generate_scale_ = 1.0f;
            }

            public void Initialize()
            {
                // The flag makes repeated calls do nothing, and because it is set before the
                // managers run, a nested call during their setup also returns at once.
                if (is_initialized_ == false)
                {
                    is_initialized_ = true;

                    EffectSystem.VertexManager.instance().initialize();
                    EffectSystem.ResourceManager.instance().initialize();
                    EffectSystem.RenderStateManager.instance().initialize();
                    EffectSystem.ModelRenderer.instance().initialize();
                    EffectSystem.ProfileManager.instance().initialize();
                }
            }

            public void Dispose()
            {
                Finalize_();
                instance_ = null;
            }
            public void Finalize_()
            {
                // Clearing the flag first makes a repeated Finalize_ or Dispose skip the manager
                // calls.
                if (is_initialized_)
                {
                    is_initialized_ = false;

                    EffectSystem.VertexManager.instance().Dispose();
                    EffectSystem.ResourceManager.instance().Dispose();
                    EffectSystem.RenderStateManager.instance().Dispose();
                    EffectSystem.ModelRenderer.instance().Dispose();
                    EffectSystem.ProfileManager.instance().Dispose();
                }
            }

            public Effect CreateEffect(Resources.Root res_root)
            {
                MathUtil.ML_ASSERT(is_initialized_);

                Effect effect = new Effect();
                if (effect != null)
                {
                    bool result = effect.Initialize(res_root, res_root.BmbHeader, generate_scale_);
                    if (result == false)
                    {
                        ReleaseEffect(effect);
                        effect = null;
                    }
                }

                return effect;
            }

            public void ReleaseEffect(Effect effect)
            {
                MathUtil.ML_ASSERT(is_initialized_);
            }

            /// <summary>
            /// No range check is made, so 0 or a negative value is stored too. Effects receive the
            /// scale as a float when created, so only effects created after this call get the new
            /// value.
            /// </summary>
            public void SetMaxGenerateScale(float scale)
            {
                generate_scale_ = scale;
            }

            public float MaxGenerateScale()
            {
                return generate_scale_;
            }

            private bool is_initialized_;
            private float generate_scale_;
        }
    }
}
