using System.Collections.Generic;

/// <summary>
/// Cuts the received text into frames at the '*' terminator.
/// </summary>
public sealed class FrameParser
{
    public PortSession session = new PortSession();  // the session whose device sends the frames

    /// <summary>
    /// Takes the complete frames off the front of the buffer and leaves the rest there; text
    /// between terminators that is no frame is dropped.
    /// </summary>
    public List<Frame> TakeFrames(ref string buffer)
    {
        List<Frame> frames = new List<Frame>();
        int end;
        while ((end = buffer.IndexOf('*')) >= 0)
        {
            Frame frame = Frame.Parse(buffer.Substring(0, end));
            buffer = buffer.Substring(end + 1);
            if (frame != null)
            {
                frames.Add(frame);
            }
        }
        return frames;
    }
}
