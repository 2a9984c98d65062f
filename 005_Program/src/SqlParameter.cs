/*
 * Bundles a parameter name, its ODbType tag and an untyped value in one holder.
 */
namespace TELNERIX.MCS.Entity
{
    public class SqlParameter
    {
        public ODbType DbType { get; set; }

        public string ParameterName { get; set; }

        public object Value { get; set; }
    }
}
