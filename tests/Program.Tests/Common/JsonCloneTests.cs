/*
 * Tests round trips and copies made by extension methods: a DataTable turned into JSON and back,
 * two JSON table layouts read into tables, JSON parsing and cloning of objects, a cast of a
 * predicate expression, property copies between different types, and the splitting of a list into
 * chunks. Each test builds its own data, so none depends on another running first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using TELNERIX.MCS.Common.Utils.Extension;
using TELNERIX.MCS.Entity.XML;
using Xunit;

namespace Program.Tests.Common
{
    /// <summary>C2: JsonExtension, DataTableExtension, CloneExtension and LambdaExpressionExtension.</summary>
    public class JsonCloneTests
    {
        [Fact]
        public void DataTable_ToJson_ToTable_KeepsColumnTypesValuesAndNulls()
        {
            var table = new DataTable();
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Qty", typeof(int));
            table.Columns.Add("Size", typeof(double));
            table.Columns.Add("Made", typeof(DateTime));
            table.Rows.Add("门板", 3, 18.5, new DateTime(2024, 3, 15, 8, 30, 0));
            // The second row mixes a null string with DBNull cells in value-type columns, so the
            // round trip must keep the column types and tell a missing value apart from a default
            // one.
            table.Rows.Add(null, 7, DBNull.Value, DBNull.Value);

            // The asserts compare names, CLR types and whole ItemArrays, so a DateTime that came
            // back as a string, or a 3 read back as a long, would fail the object equality.
            var back = table.ToJson().ToTable();

            Assert.Equal(new[] { "Name", "Qty", "Size", "Made" }, back.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(new[] { typeof(string), typeof(int), typeof(double), typeof(DateTime) }, back.Columns.Cast<DataColumn>().Select(c => c.DataType));
            Assert.Equal(table.Rows[0].ItemArray, back.Rows[0].ItemArray);
            Assert.Equal(table.Rows[1].ItemArray, back.Rows[1].ItemArray);
        }

        [Fact]
        public void ToTable_ReadsEnumByNameOrNumber()
        {
            // Hand-written JSON in the layout that ToTable reads; the enum column gets one cell by
            // name and one by number, and both must end up as the matching underlying int.
            var json = "{\"CloumnInfos\":[{\"Name\":\"Day\",\"Type\":\"System.DayOfWeek\"}],\"RowDatas\":[[\"Friday\"],[2]]}";
            var table = json.ToTable();
            Assert.Equal((int)DayOfWeek.Friday, Convert.ToInt32(table.Rows[0]["Day"]));
            Assert.Equal((int)DayOfWeek.Tuesday, Convert.ToInt32(table.Rows[1]["Day"]));
        }

        [Fact]
        public void ToDataTable_ReadsColumnsAndRowsFormat()
        {
            // A second layout, with Columns holding ColumnName and DataType plus DataRows, is read
            // by ToDataTable; the Value column must keep Int32 so that the second row equals {
            // "b", 2 }.
            var json = "{\"Columns\":[{\"ColumnName\":\"Key\",\"DataType\":\"System.String\"},{\"ColumnName\":\"Value\",\"DataType\":\"System.Int32\"}],"
                     + "\"DataRows\":[[\"a\",1],[\"b\",2]]}";
            var table = json.ToDataTable();
            Assert.Equal(typeof(int), table.Columns["Value"].DataType);
            Assert.Equal(new object[] { "b", 2 }, table.Rows[1].ItemArray);
        }

        [Fact]
        public void ToDataTable_BadJson_ThrowsTheParseError()
        {
            // Unlike FromJson below, ToDataTable lets the Newtonsoft parse error through instead
            // of returning a default.
            Assert.Throws<Newtonsoft.Json.JsonReaderException>(() => "{not json".ToDataTable());
        }

        [Fact]
        public void Cast_KeepsNestedLambdaWithItsOwnParameter()
        {
            // The inner lambda has its own parameter p and also reads the outer c, so the cast
            // must rewrite only the outer parameter; thickness 18 passes the > 9 test and 9 does
            // not, while the names differ in both cases.
            System.Linq.Expressions.Expression<Func<Cabinet, bool>> predicate = c => c.Panels.Any(p => p.Thickness > 9 && p.Name != c.Name);
            var cast = predicate.Cast<Cabinet, Cabinet>().Compile();
            Assert.True(cast(new Cabinet { Name = "柜", Panels = new List<PanelEntity> { new PanelEntity { Name = "背板", Thickness = 18 } } }));
            Assert.False(cast(new Cabinet { Name = "柜", Panels = new List<PanelEntity> { new PanelEntity { Name = "背板", Thickness = 9 } } }));
        }

        [Fact]
        public void Json_BadOrNullInput_GivesDefault()
        {
            // Bad text gives default(T), which is null for a class and 0 for int; a null object
            // serializes to null and clones to null rather than throwing.
            Assert.Null("{not json".FromJson<Node>());
            Assert.Equal(0, "x".FromJson<int>());
            Assert.Null(((object)null).ToJson());
            Assert.Null(((object)null).CloneByJson<Node>());
        }

        [Serializable]
        public class Node { public string Name { get; set; } public List<Node> Children { get; set; } = new List<Node>(); }

        [Fact]
        public void CloneByJson_And_Clone_AreDeepAndIndependent()
        {
            var source = new Node { Name = "柜", Children = { new Node { Name = "顶板" } } };
            // The same checks run on the JSON clone and on Clone: renaming each copy and its child
            // and adding a child must leave the source unchanged, which holds only for a deep
            // copy.
            foreach (var copy in new[] { source.CloneByJson<Node>(), source.Clone() })
            {
                Assert.Equal("顶板", copy.Children[0].Name);
                copy.Name = copy.Children[0].Name = "changed";
                copy.Children.Add(new Node());
                Assert.Equal(new[] { "柜", "顶板" }, new[] { source.Name, source.Children[0].Name });
                Assert.Single(source.Children);
            }
        }

        /// <summary>
        /// Lacks [Serializable], unlike Node, so Clone is expected to refuse it.
        /// </summary>
        private class NotSerializable { }

        [Fact]
        public void Clone_RefusesNonSerializableType_AndGivesNullForNull()
        {
            // Clone rejects the type with ArgumentException, while a null reference comes back as
            // null.
            Assert.Throws<ArgumentException>(() => new NotSerializable().Clone());
            Assert.Null(((Node)null).Clone());
        }

        /// <summary>
        /// NAME differs only in case from Cabinet's Name; Other must keep its initial value, which
        /// shows the copy leaves unmatched properties alone.
        /// </summary>
        public class Target
        {
            public string NAME { get; set; } = "keep";
            public double Length { get; set; }
            public List<PanelEntity> Panels { get; set; }
            public string Other { get; set; } = "untouched";
        }

        [Fact]
        public void CloneToSame_CopiesSameNamedPropertiesIgnoringCase()
        {
            var panels = new List<PanelEntity>();
            // Length 600 is copied by name and Name into NAME ignoring case; Assert.Same shows the
            // Panels list is shared by reference rather than copied.
            var target = new Cabinet { Name = "柜", Length = 600, Panels = panels }.CloneToSame<Target>();
            Assert.Equal("柜", target.NAME);
            Assert.Equal(600, target.Length);
            Assert.Same(panels, target.Panels);
            Assert.Equal("untouched", target.Other);
        }

        [Fact]
        public void CopyBaseProperty_CopiesOnlySimpleNonNullValues()
        {
            var target = new Target { Panels = new List<PanelEntity>() };
            var targetPanels = target.Panels;
            // The source's null Name and its Panels list are skipped, so NAME keeps "keep" and the
            // target keeps its own list; only simple non-null values such as Length 450 are
            // copied.
            CloneExtension.CopyBaseProperty(new Cabinet { Name = null, Length = 450, Panels = new List<PanelEntity>() }, target);
            Assert.Equal(450, target.Length);
            Assert.Equal("keep", target.NAME);
            Assert.Same(targetPanels, target.Panels);
        }

        [Theory]
        [InlineData(7, 3, new[] { 3, 3, 1 })]
        [InlineData(6, 3, new[] { 3, 3 })]
        [InlineData(2, 5, new[] { 2 })]
        public void SplitList_MakesChunksOfSizeWithRemainderLast(int count, int size, int[] expected)
        {
            // Values 1..count let the second assert check that the chunks keep order and lose no
            // item; for example, 7 items in size 3 give 3, 3, 1, and a size over the count gives
            // one chunk.
            var list = Enumerable.Range(1, count).ToList();
            var chunks = list.SplitList(size);
            Assert.Equal(expected, chunks.Select(c => c.Count));
            Assert.Equal(list, chunks.SelectMany(c => c));
        }
    }
}
