using System;
using VeltaBex.GartaTor.Commands.ApiExtension;
using VeltaBex.GartaTor.ContentProvider;
using GarmeNia.ServiceLocator;
using Ozeki.Media.MediaHandlers;
using System.IO;
using System.Timers;
using System.Globalization;

namespace VeltaBex.GartaTor.Commands.Common
{
    abstract class AbstractPlayCommand : AbstractCommand
    {
        /// <summary>
        /// Static, so the same lock is shared by every play command instance; all player
        /// construction in CreatePlayerFromFile runs under it.
        /// </summary>
        private static object _recorderLock = new object();
        private IContentManager _contentManager;

        /// <summary>
        /// Created only when InitPlayer succeeded and Timeout is positive; it stays null otherwise,
        /// which OnCleanUp checks.
        /// </summary>
        private Timer playTimer;

        [HttpParam("Wav or MP3 file to play. When relative path provided, it will be relative to ContentStorage\\Static directory in Northwind PBX install directory. It can be HTTP URL as well where it's downloaded and cached (based on the webserver settings).", "hello.wav", true, true)]
        public string AudioFile
        {
            get;
            set;
        }

        [HttpParam("Repeat audio file", "false", false, false)]
        public bool Repeat
        {
            get;
            set;
        }

        /// <summary>
        /// Zero, the int default, or any negative value means no time limit is applied.
        /// </summary>
        [HttpParam("Stop playing audio file when this amount of seconds are elapsed and playing is still in progress.", "10", false, false)]
        public int Timeout
        {
            get;
            set;
        }

        public AbstractPlayCommand()
        {
            this.Repeat = false;
            _contentManager = ServiceLocator.GetService<IContentManager>();
        }

        public override string Name
        {
            get { return "Play"; }
        }

        public override CommandResult OnStarted(CommandContext context)
        {
            FileStream stream = null;
            string fileName = null;

            if (String.IsNullOrEmpty(AudioFile))
            {
                return new CommandResult(ResponseCodes.InvalidParameter, "AudioFile", Name);
            }

            // URL source
            if (AudioFile.ToLower().StartsWith("http://"))
            {
                UrlContentResult result = _contentManager.GetContentFromUrl(AudioFile, contentFile => 
                {
                    if (contentFile == null)
                    {
                        OnCompleted();
                        return;

                    }
                    if (InitPlayer(contentFile.GetStream(), contentFile.Url, context))
                    {
                        if (this.Timeout > 0)
                        {
                            // Timeout is in seconds and Timer takes milliseconds, so 10 becomes
                            // 10000. AutoReset false makes Elapsed fire once.
                            playTimer = new Timer(this.Timeout * 1000);
                            playTimer.Elapsed += (object sender, ElapsedEventArgs args) => { OnCompleted(); };
                            playTimer.AutoReset = false;
                            playTimer.Start();
                        }
                    }
                });

                // Only DownloadFailed and FileTooLarge are reported at once; any other result
                // returns Ok and leaves the outcome to the callback.
                if(result == UrlContentResult.DownloadFailed)
                {
                    return new CommandResult(ResponseCodes.InvalidParameter, String.Format("Remote audio file not found {0}", AudioFile), Name);
                }
                if (result == UrlContentResult.FileTooLarge)
                {
                    return new CommandResult(ResponseCodes.InvalidParameter, String.Format("Remote audio file {0} is too large, limit {1}", AudioFile, _contentManager.UrlContentLimit), Name);
                }

                return new CommandResult(ResponseCodes.Ok);
            }


            // Local source
            string filePath = null;

            // A rooted path is used as given. A relative one such as "hello.wav" is combined with
            // ContentManager.StaticContentDir.
            if (Path.IsPathRooted(AudioFile))
            {
                filePath = AudioFile;
            }
            else
            {
                filePath = Path.Combine(ContentManager.StaticContentDir, AudioFile);
            }

            stream = _contentManager.GetLocalContent(filePath);
            fileName = AudioFile;
            
            // file not found
            if (stream == null)
            {
                return new CommandResult(ResponseCodes.InvalidParameter, String.Format("Audio file not found at {0}", AudioFile), Name);
            }

            if (InitPlayer(stream, fileName, context))
            {
                if (this.Timeout > 0)
                {
                    playTimer = new Timer(this.Timeout * 1000);
                    playTimer.Elapsed += (object sender, ElapsedEventArgs args) => { OnCompleted(); };
                    playTimer.AutoReset = false;
                    playTimer.Start();
                }
            }

            return new CommandResult(ResponseCodes.Ok);
        }

        /// <summary>
        /// Subclasses build and start playback and return false if they could not; the base class
        /// arms its timeout only on true.
        /// </summary>
        protected abstract bool InitPlayer(FileStream stream, string fileName, CommandContext call);

        /// <summary>
        /// The extension test ignores case, so "ALERT.MP3" yields an MP3StreamPlayback. Any other
        /// extension returns null with an "Unsupported audio file" message. Repeat is passed to the
        /// player, so playback can loop.
        /// </summary>
        protected AudioStreamPlayback CreatePlayerFromFile(FileStream stream, string name, out string error)
        {
            error = "";
            bool isMp3 = false;
            try
            {
                lock (_recorderLock)
                {
                    if (name.EndsWith(".wav", true, CultureInfo.InvariantCulture))
                    {
                        return new WaveStreamPlayback(stream, Repeat, false);
                    }
                    else if (name.EndsWith(".mp3", true, CultureInfo.InvariantCulture))
                    {
                        isMp3 = true;
                        return new MP3StreamPlayback(stream, Repeat, false);
                    }
                    else
                    {
                        error = "Unsupported audio file: " + name;
                        return null;
                    }
                }
            }
            catch (Exception x)
            {
                // isMp3 is set just before the MP3 constructor runs, so a caught exception is
                // labelled mp3 only when that constructor threw; a WAV failure is labelled wav.
                error = String.Format("Invalid {1} file format: {0}", x.Message, isMp3 ? "mp3" : "wav");
            }
            return null;
        }

        private void AudioStopped(object sender, EventArgs e)
        {
            OnCompleted();
        }

        protected override void OnCleanUp()
        {
            // Null when no timeout was armed, for example when Timeout was 0 or InitPlayer failed.
            if (playTimer != null)
            {
                playTimer.Stop();
                playTimer.Dispose();
            }
        }
    }
}
