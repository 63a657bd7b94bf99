/*
 * Builds a delegate of a given event handler type at run time that forwards the event to a method
 * on a target object. The method's IL packs the event arguments into an object array and calls the
 * target method with that array and the target object. The finished delegate is closed over the
 * target object, so callers subscribe it as an ordinary handler of the event type.
 */
namespace Welvirel.Eaf.WpfLib.Core.ViewModel
{
    using System;
    using System.Reflection;
    using System.Reflection.Emit;

    using Welvirel.Eaf.Core.Diagnostics;

    /// <summary>
    /// This class is used to generate an event delegate at run time to handle events for those parent objects that do not
    /// know of the PropertyChangedEventArgs type.
    /// </summary>
    public static class EventHandlerGenerator
    {
        /// <summary>
        /// Generates an event handler delegate.
        /// </summary>
        /// <param name="eventHandlerType">The type of event to generate.</param>
        /// <param name="methodToInvoke">The method on the object to call.</param>
        /// <param name="methodInvoker">The object instance that has the method to be invoked.</param>
        /// <returns>An event handler delegate.</returns>
        /// <remarks>
        /// This is only designed to work with event handlers of the following form:
        ///
        /// eventHanderDelegate(object sender, PropertyChangedEventArgs e)
        /// </remarks>
        public static Delegate CreateDelegate(Type eventHandlerType, MethodInfo methodToInvoke, object methodInvoker)
        {
            MethodInfo invokeMethod = eventHandlerType.GetMethod("Invoke");
            Type returnType = invokeMethod.ReturnParameter.ParameterType;
            // Only void delegates are accepted, so an assertion is raised and null is returned for
            // any other return type.
            if (returnType != typeof(void))
            {
                Check.AssertException(
                    false,
                    "Delegate has a return type. This only supprts event handlers that are void");
                return null;
            }

            ParameterInfo[] parms = invokeMethod.GetParameters();

            // Slot 0 holds the target object's type, because the returned delegate binds it as the
            // first argument.
            Type[] dynamicArgs = new Type[parms.Length + 1];
            // Example: for a handler taking (object sender, PropertyChangedEventArgs e), parms has
            // length 2 and dynamicArgs becomes the target type, object and
            // PropertyChangedEventArgs.
            dynamicArgs[0] = methodInvoker.GetType();
            for (int iIndex = 0; iIndex < parms.Length; iIndex++)
            {
                dynamicArgs[iIndex + 1] = parms[iIndex].ParameterType;
            }

            DynamicMethod method = new DynamicMethod(
                               string.Empty,
                               null,
                               dynamicArgs,
                               typeof(EventHandlerGenerator));

            ILGenerator generator = method.GetILGenerator();

            LocalBuilder local = generator.DeclareLocal(typeof(object[]));

            // Create an array on the stack that can hold N param objects
            generator.Emit(OpCodes.Ldc_I4, parms.Length + 1);  /* Arg is length */
            // The array has parms.Length + 1 slots, and the loop below fills slots 1 to N, leaving
            // slot 0 unset.
            generator.Emit(OpCodes.Newarr, typeof(object));
            generator.Emit(OpCodes.Stloc, local);

            // Now walk the arguments that are coming in on this new delegate and fill up the array
            for (int iArgIndex = 1; iArgIndex < parms.Length + 1; iArgIndex++)
            {
                generator.Emit(OpCodes.Ldloc, local);

                generator.Emit(OpCodes.Ldc_I4, iArgIndex);
                // Argument index and array index are equal because argument 0 is the bound target
                // object.
                generator.Emit(OpCodes.Ldarg, iArgIndex);
                generator.Emit(OpCodes.Stelem_Ref);
            }

            generator.Emit(OpCodes.Ldloc, local);
            generator.Emit(OpCodes.Ldarg_0);               // first param is delegate's "this" object
            // The method receives the array first and the target object second, in the order they
            // were pushed.
            generator.EmitCall(OpCodes.Call, methodToInvoke, null);
            // Discards one value from the stack left after the call, so the stack is empty at Ret.
            generator.Emit(OpCodes.Pop);                   /* Clean up stack since we're */
            generator.Emit(OpCodes.Ret);                   /* using method return value  */

            // Passing methodInvoker binds it to argument 0, so the delegate's signature matches
            // the event handler type.
            return method.CreateDelegate(eventHandlerType, methodInvoker);
        }
    }
}
