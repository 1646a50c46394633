/*
 * Draws the view's bitmap as a circle inside a ring with a gradient. Init creates three paints and
 * reads the gradient colours and border width from XML attributes. OnMeasure stores the inner
 * size, which is the measured size minus the border on both sides. OnDraw uses that width to draw
 * a ring, an inner fill and the image circle, all around one centre. The image comes only from a
 * BitmapDrawable; without one the last bitmap found is drawn, or nothing at all.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using HealthBooking.Droid;

namespace HealthBooking.Droid.Support.UI.Drawables
{
    public class CircularImageView : AppCompatImageView
    {
        /// <summary>
        /// Ring thickness in pixels, subtracted twice from the measured size in OnMeasure.
        /// </summary>
        private int borderWidth;
        /// <summary>
        /// Measured width minus two borders. It is set in OnMeasure and read by OnDraw, and by
        /// MeasureWidth when the parent sets no limit.
        /// </summary>
        private int viewWidth;
        private int viewHeight;
        private Paint paint;
        private Paint paintBorder;
        private Paint innerPaint;
        private BitmapShader shader;
        private Color gradientColor01;
        private Color gradientColor02;
        /// <summary>
        /// Last bitmap taken from a BitmapDrawable; it is kept if the drawable later becomes
        /// another kind.
        /// </summary>
        private Bitmap image;

        public CircularImageView(Context context) : base(context) { Init(null); }
        public CircularImageView(Context context, IAttributeSet attrs) : base(context, attrs) { Init(attrs); }
        public CircularImageView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { Init(attrs); }

        private void Init(IAttributeSet set)
        {
            paint = new Paint
            {
                AntiAlias = true
            };
            paintBorder = new Paint();
            innerPaint = new Paint();

            // The gradient shader set in OnDraw takes the place of the border colour set here.
            SetInnerColor(new Color(ContextCompat.GetColor(Context, Resource.Color.whiteColor)));
            SetBorderColor(new Color(ContextCompat.GetColor(Context, Resource.Color.colorAccent)));
            
            paintBorder.AntiAlias = true;

            if (set == null)
            {
                gradientColor01 = new Color(ContextCompat.GetColor(Context, Resource.Color.colorAccent));
                gradientColor02 = new Color(ContextCompat.GetColor(Context, Resource.Color.colorAccent));
                borderWidth = 10;
            }
            else
            {
                TypedArray a = Context.ObtainStyledAttributes(set, Resource.Styleable.CircularImageView);
                // Each defaults to the accent colour or 10 px.
                gradientColor01 = a.GetColor(Resource.Styleable.CircularImageView_civ_gradient1, new Color(ContextCompat.GetColor(Context, Resource.Color.colorAccent)));
                gradientColor02 = a.GetColor(Resource.Styleable.CircularImageView_civ_gradient2, new Color(ContextCompat.GetColor(Context, Resource.Color.colorAccent)));
                borderWidth = a.GetDimensionPixelSize(Resource.Styleable.CircularImageView_civ_border_width, 10);
                // Returns the TypedArray for reuse, so it must come after the last read.
                a.Recycle();
            }
        }

        /// <summary>
        /// Drawing uses the new width at once through Invalidate, but viewWidth keeps the old
        /// border until the next measure pass.
        /// </summary>
        public void SetBorderWidth(int borderWidth)
        {
            this.borderWidth = borderWidth;
            this.Invalidate();
        }

        public void SetInnerColor(Color innerColor)
        {
            if (innerPaint != null)
            {
                innerPaint.Color = innerColor;
            }
            this.Invalidate();
        }

        public void SetBorderColor(Color borderColor)
        {
            if (paintBorder != null)
            {
                paintBorder.Color = borderColor;
            }
            this.Invalidate();
        }

        private void LoadBitmap()
        {
            var bitmapDrawable = Drawable as BitmapDrawable;
            if (bitmapDrawable != null)
            {
                image = bitmapDrawable.Bitmap;
            }
        }

        /// <summary>
        /// base.OnDraw is not called, so the image view's usual drawing is replaced by the circles
        /// below.
        /// </summary>
        protected override void OnDraw(Canvas canvas)
        {
            LoadBitmap();

            if (image != null)
            {
                // A new scaled copy and a new shader are made on every draw. The bitmap is
                // stretched over the whole canvas without keeping its aspect ratio, and the circle
                // cuts out the part under it.
                shader = new BitmapShader(Bitmap.CreateScaledBitmap(image, canvas.Width, canvas.Height, false), Shader.TileMode.Clamp, Shader.TileMode.Clamp);
                paint.SetShader(shader);

                // Example: a width of 120 with a border of 10 gives viewWidth 100 and circleCenter
                // 50. Every circle is centred at (60, 60), the ring has radius 60, and the image
                // has radius 50, leaving a 10 px ring. Only the width is used, so in a taller view
                // the circle sits at the top.
                var circleCenter = viewWidth / 2;

                // The gradient runs diagonally from the canvas's top-left corner to its
                // bottom-right corner.
                Shader borderShader = new LinearGradient(0, 0, canvas.Width, canvas.Height, gradientColor01, gradientColor02, Shader.TileMode.Clamp);
                paintBorder.SetShader(borderShader);

                canvas.DrawCircle(circleCenter + borderWidth, circleCenter + borderWidth, circleCenter + borderWidth, paintBorder);
                // Drawn after the ring and before the image, so transparent image pixels show the
                // inner colour.
                canvas.DrawCircle(circleCenter + borderWidth, circleCenter + borderWidth, circleCenter, innerPaint);
                canvas.DrawCircle(circleCenter + borderWidth, circleCenter + borderWidth, circleCenter, paint);
            }
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            int measuredWidth = MeasureWidth(widthMeasureSpec);
            int measuredHeight = MeasureHeight(heightMeasureSpec, widthMeasureSpec);

            // Inner size stored for OnDraw; it goes negative when the view is narrower than two
            // borders.
            viewWidth = measuredWidth - (borderWidth * 2);
            viewHeight = measuredHeight - (borderWidth * 2);

            SetMeasuredDimension(measuredWidth, measuredHeight);
        }

        private int MeasureWidth(int measureSpec)
        {
            int result = 0;
            var specMode = MeasureSpec.GetMode(measureSpec);
            var specSize = MeasureSpec.GetSize(measureSpec);

            // With an exact size, the parent's size is used as given.
            if (specMode == MeasureSpecMode.Exactly)
            {
                result = specSize;
            }
            else
            {
                // Without an exact size the view takes the most it may have, or with no limit its
                // last outer width (the inner width plus the border on both sides).
                result = specMode == MeasureSpecMode.AtMost ? specSize : viewWidth + (borderWidth * 2);
            }

            return result;
        }

        private int MeasureHeight(int measureSpecHeight, int measureSpecWidth)
        {
            int result = 0;
            var specMode = MeasureSpec.GetMode(measureSpecHeight);
            var specSize = MeasureSpec.GetSize(measureSpecHeight);

            if (specMode == MeasureSpecMode.Exactly)
            {
                result = specSize;
            }
            else
            {
                // Same rule as MeasureWidth. With no limit on the first pass, viewHeight is still
                // 0, so the height is just two borders: 20 px with the default border.
                result = specMode == MeasureSpecMode.AtMost ? specSize : viewHeight + (borderWidth * 2);
            }

            return result;
        }
    }
}
