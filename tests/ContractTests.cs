/*
 * Uses reflection to check that the interop declarations agree with one another. Every
 * IRealtermIntf method must have a method on RealtermIntfClass with the same signature and DispId.
 * RealtermIntf must name RealtermIntfClass as its coclass, and the event interface must name
 * IRealtermIntfEvents as its source and its provider type by full name.
 */
namespace Tests {
    using System;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using Realterm;
    using Xunit;

    ///ContractTests
    public class ContractTests {

        [Fact]
        public void DeclarationsKeepTheComContract() {
            foreach (MethodInfo method in typeof(IRealtermIntf).GetMethods()) {
                Type[] parameters = method.GetParameters().Select(p => p.ParameterType).ToArray();
                // When no matching method exists, GetMethod gives null, and the next line then
                // fails the test with a NullReferenceException.
                MethodInfo onClass = typeof(RealtermIntfClass).GetMethod(method.Name, parameters);
                Assert.Equal(method.GetCustomAttribute<DispIdAttribute>().Value, onClass.GetCustomAttribute<DispIdAttribute>().Value);
            }
            Assert.Equal(typeof(RealtermIntfClass), typeof(RealtermIntf).GetCustomAttribute<CoClassAttribute>().CoClass);
            ComEventInterfaceAttribute events = typeof(IRealtermIntfEvents_Event).GetCustomAttribute<ComEventInterfaceAttribute>();
            Assert.Equal(typeof(IRealtermIntfEvents), events.SourceInterface);
            Assert.Equal("Realterm.IRealtermIntfEvents_EventProvider", events.EventProvider.FullName);
        }
    }

}
