/*
 * Three request progress states, valued zero to two in declared order.
 */
namespace HTTP
{
    public enum RequestState
    {
        Waiting,
        Reading,
        Done
    }
}
