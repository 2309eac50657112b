/*
 * Runs a small MonoGame host for the effect library. It reads one effect file, then loads each
 * texture, model and nested effect file that the effect's tables name from the same directory, and
 * stores them under those names in three Hash tables handed to the library. LoadContent must first
 * initialize the library singletons and register the tables and vertex buffer, then load and
 * register resources, and only then create the effect. Each frame, Update advances the effect and
 * resets it when it expires, and Draw rebuilds its vertices before drawing them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Fenvarex;
using Fenvarex.Xna.Importer;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Fenvarex.Example
{
    /// The host's part: a name table the library looks textures, models and effects up in.
    class Hash : EffectSystem.HashInterface
    {
        readonly Dictionary<string, object> table_ = new Dictionary<string, object>();
        /// <summary>
        /// Assigning through the indexer means a repeated name replaces the earlier value instead
        /// of throwing.
        /// </summary>
        public void Add(string name, object value) { table_[name] = value; }
        public void Erase(string name) { table_.Remove(name); }
        public void Clear() { table_.Clear(); }
        public bool IsExist(string name) { return table_.ContainsKey(name); }
        /// <summary>
        /// A missing name yields default_value rather than an exception.
        /// </summary>
        public object Value(string name, object default_value) { object v; return table_.TryGetValue(name, out v) ? v : default_value; }
    }

    /// Loads an effect file, registers what it names and plays it in front of a camera.
    class ExampleGame : Game
    {
        readonly string path_;
        readonly Hash textures_ = new Hash(), models_ = new Hash(), bmslns_ = new Hash();
        EffectSystem.Effect effect_;
        EffectSystem.DrawInfo draw_info_;
        EffectSystem.SequentialVertex vertex_;
        readonly EffectSystem.UpdateInfo update_info_ = new EffectSystem.UpdateInfo();

        public ExampleGame(string path)
        {
            path_ = path;
            // The manager attaches itself to the game, so the object need not be kept; it asks for
            // an 800 by 600 back buffer.
            new GraphicsDeviceManager(this) { PreferredBackBufferWidth = 800, PreferredBackBufferHeight = 600 };
        }

        RefBmsln LoadEffect(string path)
        {
            var bmsln = new RefBmsln(Path.GetFileNameWithoutExtension(path));
            using (var stream = File.OpenRead(path)) bmsln.Load(stream);
            bmsln.Initialize(GraphicsDevice);
            return bmsln;
        }

        /// Registers, by the names in the file's tables, the textures, models and effects it uses (found beside it).
        void Register(RefBmsln bmsln, string dir)
        {
            var root = bmsln.Image();
            for (int i = 0; i < EffectSystem.fileformat.BinaryFormat.TextureCount(root); ++i)
            {
                string name = EffectSystem.fileformat.BinaryFormat.TextureNameFromIndex(root, i);
                string file = Path.Combine(dir, name);
                Texture2D tex;
                // A missing texture file is replaced by a 1x1 white texture, so the name is still
                // registered and sampling it gives plain white.
                if (File.Exists(file)) tex = Texture2D.FromFile(GraphicsDevice, file);
                else { tex = new Texture2D(GraphicsDevice, 1, 1); tex.SetData(new[] { Color.White }); }
                textures_.Add(name, tex);
            }
            for (int i = 0; i < EffectSystem.fileformat.BinaryFormat.ModelCount(root); ++i)
            {
                string name = EffectSystem.fileformat.BinaryFormat.ModelNameFromIndex(root, i);
                var model = new BmModel(name);
                // Models have no such fallback: File.OpenRead throws if the file is not beside the
                // effect.
                using (var stream = File.OpenRead(Path.Combine(dir, name))) model.Load(stream);
                model.Initialize(GraphicsDevice);
                models_.Add(name, model);
            }
            for (int i = 0; i < EffectSystem.fileformat.BinaryFormat.BmslnCount(root); ++i)
            {
                string name = EffectSystem.fileformat.BinaryFormat.BmslnNameFromIndex(root, i);
                var other = LoadEffect(Path.Combine(dir, name));
                bmslns_.Add(name, other);
                // Recursing registers the nested effect's own textures, models and effects, still
                // resolved against the top-level directory.
                Register(other, dir);
            }
        }

        protected override void LoadContent()
        {
            EffectSystem.SystemImpl.instance().Initialize();
            EffectSystem.ResourceManager.instance().RegisterHash(new EffectSystem.HashInterface[] { textures_, models_, bmslns_ });
            vertex_ = new EffectSystem.SequentialVertex();
            vertex_.Initialize(GraphicsDevice, 4 * 1024 * 1024, 2);
            EffectSystem.VertexManager.instance().RegisterManager(vertex_);
            EffectSystem.RenderStateManager.instance().Initialize(new EffectSystem.RenderStateInitializeInfo(GraphicsDevice));

            var bmsln = LoadEffect(path_);
            // GetFullPath resolves a relative command-line path against the current directory
            // before its directory is taken.
            Register(bmsln, Path.GetDirectoryName(Path.GetFullPath(path_)));
            // Because Register ran first, the tables already hold every name the file and its
            // nested files list when the effect is created.
            effect_ = EffectSystem.SystemImpl.instance().CreateEffect(bmsln.Image());

            // The camera sits at (0, 30, 220) looking at (0, 10, 0); the projection uses a 45
            // degree field of view with near 1 and far 2000.
            Matrix view = Matrix.CreateLookAt(new Vector3(0, 30, 220), new Vector3(0, 10, 0), Vector3.Up);
            Matrix proj = Matrix.CreatePerspectiveFieldOfView(MathHelper.PiOver4, GraphicsDevice.Viewport.AspectRatio, 1, 2000);
            // The inverse of the view matrix is the camera's world transform, and DrawInfo takes
            // it together with view and projection.
            Matrix inverse_view = Matrix.Invert(view);
            draw_info_ = new EffectSystem.DrawInfo(ref inverse_view, ref view, ref proj);
            var renderer = new EffectSystem.RendererInfo();
            renderer.SetDevice(GraphicsDevice);
            draw_info_.SetRenderer(renderer);
        }

        protected override void Update(GameTime gameTime)
        {
            effect_.Update(update_info_);
            // An expired effect is reset at once, so the sample loops without end.
            if (effect_.IsExpired()) effect_.Reset(new EffectSystem.ResetInfo());
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(new Color(16, 16, 32));
            vertex_.ResetCurrentPointer();   // this frame's vertices start again at the head of the buffer
            // Vertices for this frame must be generated before Draw uses them.
            effect_.MakeVertex(draw_info_);
            effect_.Draw(draw_info_);
            base.Draw(gameTime);
        }
    }

    static class Program
    {
        static void Main(string[] args)
        {
            // Without an argument, the sample/sample.bmb file under the application's base
            // directory is played.
            string path = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "sample", "sample.bmb");
            using (var game = new ExampleGame(path)) game.Run();
        }
    }
}
