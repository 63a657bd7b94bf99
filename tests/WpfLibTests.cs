/*
 * These tests cover EventHandlerGenerator.CreateDelegate and KeyboardHelper.GetShortCutString.
 * CreateDelegate turns a static method into a delegate of a requested handler type. When that
 * delegate is called, it passes the target and an object array holding null, then the sender and
 * event args. A delegate type with a return value is refused with an AssertionException.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Input;
using Welvirel.Eaf.Core.Diagnostics;
using Welvirel.Eaf.WpfLib.Core.Helpers;
using Welvirel.Eaf.WpfLib.Core.ViewModel;
using Xunit;

namespace Mimeto.Tests
{
    public class WpfLibTests
    {
        public class Target
        {
            public object[] Arguments;

            /// <summary>
            /// The array comes first and the target second, which is the shape the generated
            /// handler calls.
            /// </summary>
            public static object Receive(object[] arguments, Target target)
            {
                target.Arguments = arguments;
                return null;
            }
        }

        [Fact]
        public void GeneratedHandlerForwardsSenderAndArgumentsWithTheTarget()
        {
            Target target = new Target();
            MethodInfo receive = typeof(Target).GetMethod("Receive");
            // The cast succeeds because the result is of the requested handler type.
            PropertyChangedEventHandler handler = (PropertyChangedEventHandler)EventHandlerGenerator.CreateDelegate(typeof(PropertyChangedEventHandler), receive, target);
            object sender = new object();
            PropertyChangedEventArgs args = new PropertyChangedEventArgs("Value");

            handler(sender, args);

            Assert.Equal(new[] { null, sender, args }, target.Arguments);
        }

        [Fact]
        public void DelegateWithReturnValueIsRefused()
        {
            MethodInfo receive = typeof(Target).GetMethod("Receive");
            // Func<object, object> returns a value, and that is the case CreateDelegate rejects.
            Assert.Throws<AssertionException>(() => EventHandlerGenerator.CreateDelegate(typeof(Func<object, object>), receive, new Target()));
        }

        [Fact]
        public void ShortCutStringOfKeyModifierAndBoth()
        {
            Assert.Equal("F1", KeyboardHelper.GetShortCutString(Key.F1, ModifierKeys.None));
            // With Key.None only the modifier is shown.
            Assert.Equal("Ctrl", KeyboardHelper.GetShortCutString(Key.None, ModifierKeys.Control));
            // A key and a modifier are joined with '+', modifier first.
            Assert.Equal("Ctrl+F1", KeyboardHelper.GetShortCutString(Key.F1, ModifierKeys.Control));
        }
    }
}
