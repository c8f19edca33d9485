/*
 * Tests for LPC save text, read by RestoreFromString and written by SaveToString or ToString. They
 * cover mappings, arrays, escaped strings, negative ints, floats and int keys. Parsing tolerates
 * spaces and a missing last comma, but throws FormatException on broken text. Values compare by
 * both type and value.
 */
using System;
using Logic.LPC;
using Xunit;

namespace Game.Tests
{
    public class LPCTests
    {
        [Fact]
        public void SaveStringRoundTrips()
        {
            // The string holds escaped quote, backslash and newline. The list mixes a negative
            // int, a float, and an empty array and mapping, and one key is the int 7.
            string s = "([\"name\":\"a\\\"b\\\\c\\nd\",\"list\":({1,-2,1.5,({}),([]),}),7:\"seven\",])";
            LPCValue v = LPCRestoreString.RestoreFromString(s);
            Assert.Equal("a\"b\\c\nd", v.AsMapping["name"].AsString);
            LPCArray list = v.AsMapping["list"].AsArray;
            Assert.Equal(-2, list[1].AsInt);
            Assert.True(list[2].IsFloat);
            Assert.Equal(1.5f, list[2].AsFloat);
            Assert.Empty(list[3].AsArray);
            Assert.Equal(0, list[4].AsMapping.Count);
            Assert.Equal("seven", v.AsMapping[7].AsString);
            // A missing key gives null rather than throwing.
            Assert.Null(v.AsMapping["missing"]);
            // Writing back gives the input exactly, so the written form has no spaces and a comma
            // after every element.
            Assert.Equal(s, LPCRestoreString.SaveToString(v));
        }

        [Fact]
        public void ReadingIsLenientOnSpacesAndLastComma()
        {
            LPCValue v = LPCRestoreString.RestoreFromString(" ({ 1 , \"x\" }) ");
            Assert.Equal(2, v.AsArray.Count);
            // ToString writes the same canonical form, adding the missing last comma.
            Assert.Equal("({1,\"x\",})", v.ToString());
            LPCValue m = LPCRestoreString.RestoreFromString("([ \"k\" : ([ 1 : 2 ]) ])");
            Assert.Equal(2, m.AsMapping["k"].AsMapping[1].AsInt);
        }

        [Theory]
        [InlineData("\"open")]
        [InlineData("({1,2")]
        [InlineData("([\"k\" 1])")]
        [InlineData("12abc")]
        [InlineData("")]
        public void MalformedTextIsRefused(string s)
        {
            Assert.Throws<FormatException>(() => LPCRestoreString.RestoreFromString(s));
        }

        [Fact]
        public void ValuesCompareByValueAndKeysConvert()
        {
            LPCValue m = LPCRestoreString.RestoreFromString("([\"normal\":1,5:2,])");
            int sum = 0;
            foreach (LPCValue k in m.AsMapping.Keys)
            {
                // Keys are LPCValues: the string key is matched with Equals, and the int key is
                // converted with a cast, giving 1 + 5 * 10 = 51.
                if (k.Equals("normal")) sum += m.AsMapping[k].AsInt;
                else sum += (int)k * 10;
            }
            Assert.Equal(51, sum);
            Assert.Equal(LPCValueFactory.Create(3), LPCValueFactory.Create(3));
            Assert.NotEqual(LPCValueFactory.Create(3), LPCValueFactory.Create("3"));
            LPCValue v = LPCValueFactory.Create(1);
            // Setting AsString turns the value into a string, after which AsInt throws
            // InvalidCastException.
            v.AsString = "rank";
            Assert.Equal("\"rank\"", v.ToString());
            Assert.Throws<InvalidCastException>(() => v.AsInt);
        }
    }
}
