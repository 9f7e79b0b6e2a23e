/*
 * Tests MessageBuilder's lookup order and argument formatting with a dictionary-backed
 * ILocMessageSource registered as the static message source. Dispose unregisters it so later tests
 * use no source.
 */
using System;
using System.Collections.Generic;
using Siemens.MelveTra.GC.CommonUtilities;
using Xunit;

namespace Tests.CommonUtilities
{
    public class MessageBuilderTests : IDisposable
    {
        /// <summary>
        /// Answers keys from the Texts dictionary; on a miss it returns false and leaves the
        /// caller's value untouched.
        /// </summary>
        private class TableSource : ILocMessageSource
        {
            public Dictionary<string, string> Texts = new Dictionary<string, string>();

            public bool LookupMessageId(string key, ref string value)
            {
                string text;
                if (!Texts.TryGetValue(key, out text))
                {
                    return false;
                }
                value = text;
                return true;
            }
        }

        public void Dispose()
        {
            // The message source is static, so passing null stops this test's table from leaking
            // into other tests.
            MessageBuilder.RegisterMessageSource(null);
        }

        [Fact]
        public void RegisteredSourceWinsThenDefaultThenKey()
        {
            var source = new TableSource();
            source.Texts["steCaption_Menu_Tools"] = "Extras";
            MessageBuilder.RegisterMessageSource(source);

            // The registered text beats the default, a missing key falls back to the default, and
            // with no default the key itself is returned.
            Assert.Equal("Extras", MessageBuilder.BuildMessage("steCaption_Menu_Tools", "Tools"));
            Assert.Equal("Options...", MessageBuilder.BuildMessage("steCaption_Menu_Options", "Options..."));
            Assert.Equal("steCaption_Menu_Options", MessageBuilder.BuildMessage("steCaption_Menu_Options"));
        }

        [Fact]
        public void ArgumentsFormatTheFoundTextButTwoArgumentFormLeavesPlaceholders()
        {
            var source = new TableSource();
            source.Texts["steCaption_ConnectionDialog_Seconds"] = "{0} Sekunden";
            MessageBuilder.RegisterMessageSource(source);

            // Arguments fill the placeholders of the text found; without arguments the found text
            // keeps its {0}.
            Assert.Equal("5 Sekunden", MessageBuilder.BuildMessage("steCaption_ConnectionDialog_Seconds", "{0} seconds", "5"));
            Assert.Equal("{0} Sekunden", MessageBuilder.BuildMessage("steCaption_ConnectionDialog_Seconds", "{0} seconds"));
            // An unknown key formats the default text with the arguments, giving "a=1, b=x".
            Assert.Equal("a=1, b=x", MessageBuilder.BuildMessage("steUnknown", "a={0}, b={1}", 1, "x"));
        }
    }
}
