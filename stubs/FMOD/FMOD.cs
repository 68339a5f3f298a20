// Stand-in for the FMOD Studio low-level API of the legacy Unity integration (namespaces FMOD and FMOD.Studio):
// no sound device; event and parameter instances keep what the game did to them.
using System.Collections.Generic;

namespace FMOD
{
    public enum RESULT
    {
        OK,
        ERR_INVALID_HANDLE
    }

    // Only used as a field type by the game.
    public class Channel
    {
    }
}

namespace FMOD.Studio
{
    public enum PLAYBACK_STATE
    {
        PLAYING,
        SUSTAINING,
        STOPPED,
        STOPPING
    }

    public enum STOP_MODE
    {
        ALLOWFADEOUT,
        IMMEDIATE
    }

    public struct CPU_USAGE
    {
        public float dspUsage;
    }

    public struct BUFFER_USAGE
    {
    }

    public struct ADVANCEDSETTINGS
    {
    }

    public class ParameterInstance
    {
        private float value;

        public RESULT setValue(float value)
        {
            this.value = value;
            return RESULT.OK;
        }
    }

    // One playing (or stopped) copy of an event. Without a sound device an event has no timeline:
    // once started it plays until it is stopped. A released instance answers ERR_INVALID_HANDLE.
    public class EventInstance
    {
        private readonly Dictionary<string, ParameterInstance> parameters = new Dictionary<string, ParameterInstance>();
        private PLAYBACK_STATE state = PLAYBACK_STATE.STOPPED;
        private bool paused;
        private float volume = 1f;
        private bool released;

        public EventInstance(FMODAsset asset)
        {
            this.asset = asset;
        }

        public FMODAsset asset { get; private set; }

        public RESULT start()
        {
            if (released) return RESULT.ERR_INVALID_HANDLE;
            state = PLAYBACK_STATE.PLAYING;
            return RESULT.OK;
        }

        public RESULT stop(STOP_MODE mode)
        {
            if (released) return RESULT.ERR_INVALID_HANDLE;
            // Nothing is sounding, so a fade-out ends at once as well.
            state = PLAYBACK_STATE.STOPPED;
            return RESULT.OK;
        }

        public RESULT release()
        {
            if (released) return RESULT.ERR_INVALID_HANDLE;
            released = true;
            return RESULT.OK;
        }

        public RESULT setPaused(bool paused)
        {
            if (released) return RESULT.ERR_INVALID_HANDLE;
            this.paused = paused;
            return RESULT.OK;
        }

        public RESULT setVolume(float volume)
        {
            if (released) return RESULT.ERR_INVALID_HANDLE;
            this.volume = volume;
            return RESULT.OK;
        }

        public RESULT getPlaybackState(out PLAYBACK_STATE state)
        {
            state = this.state;
            return released ? RESULT.ERR_INVALID_HANDLE : RESULT.OK;
        }

        // The same name always gives the same parameter instance of this event.
        public RESULT getParameter(string name, out ParameterInstance instance)
        {
            if (released)
            {
                instance = null;
                return RESULT.ERR_INVALID_HANDLE;
            }
            if (!parameters.TryGetValue(name, out instance))
            {
                instance = new ParameterInstance();
                parameters[name] = instance;
            }
            return RESULT.OK;
        }
    }

    // The studio system: no DSP runs and no banks are loaded.
    public class System
    {
        public RESULT getCPUUsage(out CPU_USAGE usage)
        {
            usage = new CPU_USAGE();
            return RESULT.OK;
        }

        public RESULT getBufferUsage(out BUFFER_USAGE usage)
        {
            usage = new BUFFER_USAGE();
            return RESULT.OK;
        }

        public RESULT getBankCount(out int count)
        {
            count = 0;
            return RESULT.OK;
        }

        public RESULT getAdvancedSettings(out ADVANCEDSETTINGS settings)
        {
            settings = new ADVANCEDSETTINGS();
            return RESULT.OK;
        }
    }
}
