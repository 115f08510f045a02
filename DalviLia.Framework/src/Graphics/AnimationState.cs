/*
 * Playback status values for animations: Paused, Playing or Stopped.
 */
namespace DalviLia.Framework.Graphics {
    public enum AnimationState {
        Paused, Playing, Stopped
    }
}
