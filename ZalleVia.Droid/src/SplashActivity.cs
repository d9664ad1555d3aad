/*
 * Launcher activity that shows the splash theme and, on resume, starts MainActivity with any
 * extras from its own launch intent; NoHistory keeps it off the back stack once the user leaves
 * it.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using AndroidX.AppCompat.App;

namespace ZalleVia.Droid
{
    [Activity(Theme = "@style/MainTheme.Splash", MainLauncher = true, NoHistory = true)]
    public class SplashActivity : AppCompatActivity
    {
        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        protected override void OnResume()
        {
            base.OnResume();

            Intent startMainActivity = new Intent(this, typeof(MainActivity));
            // Extras are copied only when the launch intent has them, so a plain launch passes
            // none along.
            if (Intent?.Extras != null)
                startMainActivity.PutExtras(Intent.Extras);

            StartActivity(startMainActivity);
        }

        /// <summary>
        /// Back presses are ignored while the splash is shown.
        /// </summary>
        public override void OnBackPressed()
        {
            // do nothing
        }
    }
}
