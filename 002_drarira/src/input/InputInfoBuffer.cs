namespace drarira.input
{
    /// <summary>This frame's raw keys, ORed together by every device; the replay log records it.</summary>
    public class InputInfoBuffer
    {
        public bool u, d, l, r, b1, b2, b3, b4, b5;
    }
}
