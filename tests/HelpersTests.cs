/*
 * Tests the caret-list and value-conversion extension methods and the JSON content type, each
 * through its observable results: split pieces, converted values, defaults for DBNull, headers and
 * body bytes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using FightDiabetes.Helpers;
using FightDiabetes.Utility;
using Xunit;

namespace FightDiabetes.Tests
{
    public class HelpersTests
    {
        [Fact]
        public void GetListSplitsOnCaretAndTrims()
        {
            // Spaces and line breaks around each piece are trimmed away: " a " gives "a" and
            // "b\r\n" gives "b".
            Assert.Equal(new List<string> { "a", "b", "c" }, " a ^b\r\n^ c".GetList());
            // An empty piece after the last caret is kept, as "", not dropped.
            Assert.Equal(new List<string> { "x", "" }, ("x^\n" + Environment.NewLine).GetList());
            Assert.Empty(DBNull.Value.GetList());
            Assert.Empty(((object)null).GetList());
            // An empty string gives an empty list, not a list holding one empty piece.
            Assert.Empty("".GetList());
        }

        [Fact]
        public void GetValueConvertsAndGivesDefaultForDBNull()
        {
            Assert.Equal(0, DBNull.Value.GetValue<int>());
            Assert.Null(DBNull.Value.GetValue<string>());
            // The argument is the value returned for DBNull in place of default(T).
            Assert.Equal(7, DBNull.Value.GetValue(7));
            Assert.Equal(42, " 42\r\n".GetValue<int>());
            Assert.Equal("text", "  text ".GetValue<string>());
            Assert.True(((object)1L).GetValue<bool>());
            // Only the ends are trimmed, so an inner space still fails int parsing.
            Assert.Throws<FormatException>(() => "4 2".GetValue<int>());
        }

        [Fact]
        public async Task JsonResponseSerializedKnowsItsLength()
        {
            var content = new JsonResponseSerialized(new { name = "Dr. Rahman", degrees = new[] { "MBBS" } });
            Assert.Equal("application/json", content.Headers.ContentType.MediaType);
            var body = await content.ReadAsByteArrayAsync();
            // The declared length must equal the bytes actually read.
            Assert.Equal(body.Length, content.Headers.ContentLength);
            Assert.Contains("\"name\": \"Dr. Rahman\"", Encoding.UTF8.GetString(body));
        }
    }
}
