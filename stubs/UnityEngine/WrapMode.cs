// Stand-in for UnityEngine's WrapMode (how a legacy Animation treats time past the clip's end).
namespace UnityEngine
{
    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8
    }
}
