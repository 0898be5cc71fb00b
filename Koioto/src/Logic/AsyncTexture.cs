using System.Drawing;
using System.Threading.Tasks;
using Amaoto;
using DxLibDLL;

namespace Koioto.Logic
{
    /// <summary>
    /// An image loaded in the background and fitted into a width x height texture, over the
    /// background colour when one is given.
    /// </summary>
    internal class AsyncTexture
    {
        private readonly string FilePath;
        private readonly int Width;
        private readonly int Height;
        private readonly AnimateTexture Loading;
        private readonly Texture Fallback;
        private readonly Color? Background;
        private readonly Task<Size> LoadTask;
        private Texture Texture;
        private AsyncState State = AsyncState.Loading;

        public AsyncTexture(string path, int width, int height, AnimateTexture loading, Texture fallback, Color? background)
        {
            (FilePath, Width, Height, Loading, Fallback, Background) = (path, width, height, loading, fallback, background);
            // A null or missing path, or a file that is not an image, faults the task.
            LoadTask = Task.Run(() =>
            {
                using var image = Image.FromFile(path);
                return image.Size;
            });
        }

        /// <summary>
        /// Finishes the load on the main thread once the background part is done; Completed or
        /// Failed fires once, from here.
        /// </summary>
        public void Update()
        {
            if (State != AsyncState.Loading || !LoadTask.IsCompleted) return;
            if (LoadTask.Status == TaskStatus.RanToCompletion)
            {
                using var art = new Texture(FilePath);
                Texture = Compose(art, LoadTask.Result);
                State = AsyncState.Completed;
                Completed?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                // Without a fallback a failed load shows the bare background.
                Texture = Fallback ?? Compose(null, Size.Empty);
                State = AsyncState.Failed;
                Failed?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The loaded texture; until then the loading animation's frame, or the fallback.
        /// </summary>
        public Texture Render() => Texture ?? Loading?.GetTexture() ?? Fallback;

        /// <summary>
        /// Frees the texture made here; the loading animation and the fallback are the caller's.
        /// </summary>
        public void Dispose()
        {
            if (Texture != Fallback) Texture?.Dispose();
        }

        private Texture Compose(Texture art, Size size)
        {
            var screen = new VirtualScreen(Width, Height);
            screen.Draw(() =>
            {
                if (Background is Color c) DX.DrawBox(0, 0, Width, Height, DX.GetColor(c.R, c.G, c.B), DX.TRUE);
                if (art == null) return;
                // Fits the whole image in, keeping its aspect ratio.
                art.ScaleX = art.ScaleY = Math.Min((double)Width / size.Width, (double)Height / size.Height);
                art.ReferencePoint = ReferencePoint.Center;
                art.Draw(Width / 2.0, Height / 2.0);
            });
            return screen.Texture;
        }

        public event EventHandler Completed;
        public event EventHandler Failed;
    }
}
