// Stand-in for Realm's RealmObject: as Realm does, it supplies the list behind each getter-only
// IList<T> property, such as DiceManagerSnapshot.DiceEntries.
using System.Collections.Generic;
using System.Reflection;

namespace Realms
{
    public class RealmObject
    {
        protected RealmObject()
        {
            foreach (var property in GetType().GetProperties())
            {
                var type = property.PropertyType;
                if (property.CanWrite || !type.IsGenericType || type.GetGenericTypeDefinition() != typeof(IList<>))
                    continue;
                var field = property.DeclaringType.GetField($"<{property.Name}>k__BackingField",
                    BindingFlags.Instance | BindingFlags.NonPublic);
                field?.SetValue(this, System.Activator.CreateInstance(typeof(List<>).MakeGenericType(type.GetGenericArguments())));
            }
        }
    }
}
