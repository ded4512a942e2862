// Part of the replacement for the Path Creator core (written from its callers).
namespace PathCreation
{
    public enum EndOfPathInstruction
    {
        Loop,
        Reverse,
        Stop
    }
}
