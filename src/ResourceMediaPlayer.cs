using System;
using System.IO;
using System.Windows;
using System.Windows.Media;

namespace ROTTLauncher
{
    /// <summary>
    /// Plays a sound resource built into the launcher. MediaPlayer opens only files, so the
    /// resource is written once to the temp folder and played from there.
    /// </summary>
    class ResourceMediaPlayer : MediaPlayer
    {
        public void PlayResourceFile(Uri resourceUri)
        {
            string filePath = Path.Combine(Path.GetTempPath(), "ROTTLauncher_" + Path.GetFileName(resourceUri.OriginalString));

            if (!File.Exists(filePath))
            {
                using (Stream resource = Application.GetResourceStream(resourceUri).Stream)
                using (FileStream file = File.Create(filePath))
                {
                    resource.CopyTo(file);
                }
            }

            Open(new Uri(filePath));
            Play();
        }
    }
}
