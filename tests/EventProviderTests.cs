/*
 * Runs xUnit checks of the clicked event provider over a DemoControlStandIn. Each test builds a
 * provider over the control field and subscribes handlers that log their names in ran. It then
 * checks the logged order or the control's sink count. Removing the last handler and calling
 * Dispose both throw here, and the tests check that every sink was already unadvised before that.
 */
namespace AxDemoSp08Lib.Tests {
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using Xunit;
    
    
    public class EventProviderTests {
        
        /// <summary>
        /// xUnit creates a new class instance for each test, so each test starts with an empty
        /// control and an empty log.
        /// </summary>
        private DemoControlStandIn control = new DemoControlStandIn();
        
        private List<string> ran = new List<string>();
        
        // Does the runtime's part: the provider named by ComEventInterface, created over the control.
        private _IDemoControlEvents_Event Provider() {
            ComEventInterfaceAttribute attribute = ((ComEventInterfaceAttribute)(Attribute.GetCustomAttribute(typeof(_IDemoControlEvents_Event), typeof(ComEventInterfaceAttribute))));
            return ((_IDemoControlEvents_Event)(Activator.CreateInstance(attribute.EventProvider, control)));
        }
        
        /// <summary>
        /// Each call makes a new closure, so two handlers built from the same name are still
        /// unequal delegates.
        /// </summary>
        private _IDemoControlEvents_clickedEventHandler Handler(string name) {
            return () => ran.Add(name);
        }
        
        [Fact]
        public void SubscribedHandlersEachRunOncePerClick() {
            _IDemoControlEvents_Event provider = Provider();
            provider.clicked += Handler("a");
            provider.clicked += Handler("b");
            // Each subscription advises its own sink on the control.
            Assert.Equal(2, control.SinkCount);
            control.Click();
            Assert.Equal(new[] { "a", "b" }, ran);
        }
        
        [Fact]
        public void RemovingAHandlerUnadvisesItsOwnSinkOnly() {
            _IDemoControlEvents_Event provider = Provider();
            // Removing before anything is subscribed must not throw.
            provider.clicked -= Handler("none yet");
            _IDemoControlEvents_clickedEventHandler a = Handler("a");
            _IDemoControlEvents_clickedEventHandler b = Handler("b");
            _IDemoControlEvents_clickedEventHandler twice = Handler("twice");
            provider.clicked += a;
            provider.clicked += b;
            provider.clicked -= a;
            control.Click();
            Assert.Equal(new[] { "b" }, ran);
            // After a is removed only b's sink remains; adding twice twice brings the count to 3,
            // and one removal leaves 2.
            provider.clicked += twice;
            provider.clicked += twice;
            provider.clicked -= twice;
            Assert.Equal(2, control.SinkCount);
            provider.clicked -= twice;
            // After the second removal of twice only b's sink remains, and removing an unknown
            // handler leaves that count at 1.
            provider.clicked -= Handler("never added");
            Assert.Equal(1, control.SinkCount);
        }
        
        [Fact]
        public void DisposeAndRemovingTheLastHandlerUnadviseEverySink() {
            _IDemoControlEvents_Event provider = Provider();
            _IDemoControlEvents_clickedEventHandler a = Handler("a");
            provider.clicked += a;
            // Releasing the connection point is Marshal.ReleaseComObject, which needs Windows' COM runtime.
            Assert.Throws<PlatformNotSupportedException>(() => provider.clicked -= a);
            // The sink was unadvised before the release threw.
            Assert.Equal(0, control.SinkCount);
            // A new provider is built, since the first one was left part-way through its release.
            provider = Provider();
            provider.clicked += Handler("a");
            provider.clicked += Handler("b");
            // Releasing the connection point is Marshal.ReleaseComObject, which needs Windows' COM runtime.
            Assert.Throws<PlatformNotSupportedException>(() => ((IDisposable)(provider)).Dispose());
            Assert.Equal(0, control.SinkCount);
        }
    }
}
