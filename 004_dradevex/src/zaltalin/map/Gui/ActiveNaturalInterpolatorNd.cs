/*
 * Animates a vector of doubles from a start to an end value over a fixed duration. A thread-pool
 * timer ticks every minimum-frame interval. Each tick turns elapsed time into progress, eases it
 * with a cosine curve, and passes the blended values plus the milliseconds since the previous
 * frame to the callback. Once progress passes 1 the callback gets the exact end value and the
 * timer is disposed. A callback that returns false also ends the animation.
 */
using System;
using System.Threading;

namespace zaltalin.map.Gui {
    public class ActiveNaturalInterpolatorNd : IAnimation {
        private int mMinFrameDurationMs;

        /**
     * Duration for whole animation.
     */
        private int mAnimationDurationMs;

        private DateTime mStartTime;
        private DateTime mLastFrameTime;
        private Timer mTimer;

        private double[] mStartValue;
        private double[] mEndValue;
        private double[] mCurrentValue;

        private Func<double[], int, bool> mFrameAction;

        /// <summary>
        /// The start and end arrays are stored by reference and must have equal lengths.
        /// </summary>
        public ActiveNaturalInterpolatorNd(int animationDurationMs, int minFrameDurationMs, double[] startValue, double[] endValue, Func<double[], int, bool> animateFrameAction) {
            mMinFrameDurationMs = minFrameDurationMs;
            mAnimationDurationMs = animationDurationMs;
            mStartValue = startValue;
            mEndValue = endValue;
            mFrameAction = animateFrameAction;

            mStartTime = DateTime.UtcNow;
            mLastFrameTime = mStartTime;

            if (mStartValue.Length != mEndValue.Length) {
                throw new Exception(string.Format("mStartValue.Length!=mEndValue.Length", mStartValue.Length, mEndValue.Length));
            }

            // One buffer is reused for every frame, so a callback must copy the values it wants to
            // keep.
            mCurrentValue = new double[mStartValue.Length];
        }

        public void start() {
            stop();

            mStartTime = DateTime.UtcNow;
            mLastFrameTime = mStartTime;

            this.mTimer = new Timer(_ => {
                if (!updateAnimation()) {
                    stop(); //Remove the task from the timer.
                }
            }, null, mMinFrameDurationMs, mMinFrameDurationMs);
        }

        /**
      * Stop animating and free resources.
      */

        public void stop() {

            // Moves the start time back by twice the duration so progress exceeds 1. Any tick
            // still running then sends the end value and stops. Example: with 300 ms, the start
            // shifts 600 ms and progress becomes at least 2, clamped to 1.0000001.
            mStartTime -= TimeSpan.FromMilliseconds(2 * mAnimationDurationMs);
            this.mTimer?.Dispose();
        }

        /// <summary>
        /// Scales all values in place by one factor, chosen so the component with the largest
        /// overshoot just meets its limit; directions stay the same. limits must be at least as
        /// long as values. Example: values {6,2} with limits {3,4} give factor 0.5 and {3,1}.
        /// </summary>
        public static void limitValues(double[] values, double[] limits) {
            //find factor of scaling

            double scale = 1;

            for (int i = 0; i < values.Length; i++) {
                var a = Math.Abs(values[i]);
                if (a > limits[i]) {
                    double new_scale = limits[i] / a;
                    if (new_scale < scale) {
                        scale = new_scale;
                    }
                }
            }
            //apply scaling
            for (int i = 0; i < values.Length; i++) {
                values[i] = values[i] * scale;
            }
        }

        private bool updateAnimation() {
            var progress = getProgress();

            var frame_time = DateTime.UtcNow;
            if (progress > 1) {
                // The final frame always delivers the exact end value, whatever the callback
                // returns.
                mFrameAction(mEndValue, (int)(frame_time - mLastFrameTime).TotalMilliseconds);
                mLastFrameTime = frame_time;

                return false;
            }
            else {

                bool success = mFrameAction(getCurrentValue(), (int)(frame_time - mLastFrameTime).TotalMilliseconds);
                mLastFrameTime = frame_time;
                if (!success) {
                    stop(); //Remove the task from the timer.
                }

                return success;
            }
        }

        private double getProgress() {
            double passedTime = (DateTime.UtcNow - mStartTime).TotalMilliseconds;
            var progress = passedTime / mAnimationDurationMs;
            // Both overrun and negative progress (the clock moved backwards) become a value just
            // above 1, which sends updateAnimation into its finishing branch.
            if (progress > 1 || progress < 0) {
                progress = 1.0000001d;
            }
            return progress;
        }

        private double[] getCurrentValue() {
            double t = cosAcceleration(getProgress());

            for (int i = 0; i < mCurrentValue.Length; i++) {
                mCurrentValue[i] = mStartValue[i] + (mEndValue[i] - mStartValue[i]) * t;
            }

            return mCurrentValue;
        }

        /// <summary>
        /// Maps progress 0–1 onto a cosine ease. At t=0, cos(-π) gives 0; at 0.5, cos(-π/2) gives
        /// 0.5; at 1, cos(0) gives 1. Motion is slow at both ends.
        /// </summary>
        private static double cosAcceleration(double t) {
            var phase = -Math.PI + Math.PI * t * 1;
            return (Math.Cos(phase) + 1d) / 2d;
        }
    }
}
