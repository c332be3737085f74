using System.Collections.Generic;
using System.Linq;

namespace Vector.HardwareConfigurator.Model.AbstractDataModel
{
    public static class Helper
    {
        private const int kSeed   = 352033288;
        private const int kFactor = -1521134295;

        /// <summary>
        /// Compares as sets: order is ignored and a null list equals an empty one. Duplicates are
        /// not counted, so [a, a, b] equals [a, b, b].
        /// </summary>
        public static bool Compare<T>(List<T> x, List<T> y)
        {
            if (x == y)
            {
                return true;
            }

            if (x == null)
            {
                return y == null || y.Count == 0;
            }

            if (y == null)
            {
                return x == null || x.Count == 0;
            }

            if (x.Count != y.Count)
            {
                return false;
            }

            var cmpSet = new HashSet<T>();
            x.ForEach(e => cmpSet.Add(e));
            return cmpSet.SetEquals(y);
        }

        /// <summary>
        /// Adds the hashes of the distinct elements to kSeed, so that lists which Compare finds
        /// equal, in any order, hash alike: a null or empty list gives kSeed, and overflow wraps.
        /// </summary>
        public static int Hash<T>(List<T> obj)
        {
            var hashCode = kSeed;
            foreach (var e in obj.EmptyIfNull().Distinct())
            {
                hashCode += e.GetHashCode();
            }
            return hashCode;
        }

        public static int Hash(object obj)
        {
            var hashCode = kSeed;
            hashCode = hashCode * kFactor + (obj != null ? obj.GetHashCode() : 0);
            return hashCode;
        }

        public static int HashCombine(params object[] objects)
        {
            var hashCode = kSeed;
            for (var i = 0; i < objects?.Length; i++)
            {
                // dynamic makes a List<T> argument bind to the list overload at run time instead
                // of the object overload. A null argument has lost its type, so it hashes as a null
                // or empty list does, since Compare finds those equal.
                dynamic o = objects[i];
                hashCode = hashCode * kFactor + (o == null ? kSeed : Hash(o));
            }

            return hashCode;
        }

        /// <summary>
        /// Lets callers enumerate a list that may be null without a separate check.
        /// </summary>
        public static IEnumerable<T> EmptyIfNull<T>(this IEnumerable<T> list) => list ?? Enumerable.Empty<T>();
    }
}
