/*
 * Wraps a player id number and gives it value equality.
 */
namespace RockPaperScissors.GCInterface
{
    /// <summary>
    /// The id a game server gives each player. Two ids are equal when their values are.
    /// </summary>
    public class UniqueId
    {
        public ulong UID;

        public UniqueId(ulong aUID)
        {
            UID = aUID;
        }

        public static bool operator ==(UniqueId a, UniqueId b)
        {
            // Null equals only null, so comparing with null never reads UID. Two distinct objects
            // with UID 5 are equal, and their hash codes match.
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
            {
                return ReferenceEquals(a, b);
            }
            return a.UID == b.UID;
        }

        public static bool operator !=(UniqueId a, UniqueId b)
        {
            return !(a == b);
        }

        public override bool Equals(object aOther)
        {
            return this == aOther as UniqueId;
        }

        public override int GetHashCode()
        {
            return UID.GetHashCode();
        }

        public override string ToString()
        {
            return UID.ToString();
        }
    }
}
