/*
 * Reads a font name, a size and one or more handler names from the command line, and sets that
 * font on the control through IDemoControl. It then builds the event provider that the
 * ComEventInterface attribute names, subscribes one printing handler per name, clicks, removes the
 * first handler and clicks again. Finally it disposes the provider and prints how many sinks the
 * control still holds.
 */
namespace AxDemoSp08Lib.Example {
    using System;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    ///    <para>
    ///       Program: sets the control's font, then subscribes, clicks, unsubscribes and disposes.
    ///    </para>
    /// </summary>
    public static class Program {
        
        public static int Main(string[] args) {
            // The font, the size and at least one handler name are all required; with fewer
            // arguments the program exits with code 1.
            if ((args.Length < 3)) {
                Console.WriteLine("usage: dotnet run --project example -- FONT SIZE NAME...");
                return 1;
            }
            // The runtime's part: on Windows it creates the control, here the stand-in takes its place.
            DemoControlStandIn control = new DemoControlStandIn();
            IDemoControl demoControl = control;
            StandInFont font = new StandInFont();
            font.Name = args[0];
            // Parsing follows the current culture and throws on a size that is not numeric.
            font.Size = System.Decimal.Parse(args[1]);
            demoControl.let_Font(font);
            Console.WriteLine(("font: " + control.Font.Name + " " + control.Font.Size));
            // The runtime's part: the event provider that ComEventInterface names, over the control.
            ComEventInterfaceAttribute attribute = ((ComEventInterfaceAttribute)(Attribute.GetCustomAttribute(typeof(_IDemoControlEvents_Event), typeof(ComEventInterfaceAttribute))));
            // The control is passed as the provider's constructor argument, so advising and
            // unadvising go to this control.
            _IDemoControlEvents_Event events = ((_IDemoControlEvents_Event)(Activator.CreateInstance(attribute.EventProvider, control)));
            _IDemoControlEvents_clickedEventHandler first = null;
            for (int index = 2; (index < args.Length); index = (index + 1)) {
                string name = args[index];
                // The variable name is declared inside the loop, so each lambda prints its own
                // argument and not the last one.
                _IDemoControlEvents_clickedEventHandler handler = () => Console.Write((" " + name));
                events.clicked += handler;
                if ((first == null)) {
                    first = handler;
                }
            }
            Console.Write("clicked:");
            control.Click();
            Console.WriteLine();
            // Only the handler for the third argument is removed, so with the names a and b the
            // second click prints only b.
            events.clicked -= first;
            Console.Write("clicked:");
            control.Click();
            Console.WriteLine();
            try {
                ((IDisposable)(events)).Dispose();
            }
            catch (PlatformNotSupportedException) {
                // Caught so that the remaining sink count still prints when Dispose cannot finish.
                Console.WriteLine("releasing the connection point needs Windows' COM runtime");
            }
            Console.WriteLine(("sinks left: " + control.SinkCount));
            return 0;
        }
    }
}
