// Stand-in for DevExpress.Data.Extensions: TryGetValue on an array by index.
namespace DevExpress.Data.Extensions
{
    public static class ArrayExtensions
    {
        public static bool TryGetValue<T>(this T[] array, int index, out T value)
        {
            if (array != null && index >= 0 && index < array.Length)
            {
                value = array[index];
                return true;
            }
            value = default(T);
            return false;
        }
    }
}
