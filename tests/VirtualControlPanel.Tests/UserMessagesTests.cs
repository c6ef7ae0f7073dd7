/*
 * Invokes each public static method of StringResources with no arguments to gather the table's
 * strings. It then checks that every public static string property of the three message classes is
 * one of those strings. It also checks that OopsMessage equals LoadText0 and is the same in both
 * classes that define it.
 */
using System.Linq;
using System.Reflection;
using App.Localization;
using VirtualControlPanel.UserMessages;
using Xunit;

namespace VirtualControlPanel.Tests
{
    public class UserMessagesTests
    {
        [Fact]
        public void EachMessageIsAnEntryOfTheTable()
        {
            var entries = typeof(StringResources).GetMethods(BindingFlags.Public | BindingFlags.Static)
                .Select(m => (string)m.Invoke(null, null)).ToHashSet();
            var messages = new[] { typeof(CommunicationAlerts), typeof(UserWarnings), typeof(UserDialogMessages) }
                .SelectMany(t => t.GetProperties(BindingFlags.Public | BindingFlags.Static))
                .Select(p => (string)p.GetValue(null)).ToList();

            Assert.NotEmpty(messages);
            Assert.All(messages, m => Assert.Contains(m, entries));
            Assert.Equal(StringResources.LoadText0(), CommunicationAlerts.OopsMessage);
            Assert.Equal(CommunicationAlerts.OopsMessage, UserDialogMessages.OopsMessage);
        }
    }
}
