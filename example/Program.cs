namespace Example {
    using System;
    using Realterm;
    using Stubs;

    ///Program
    public static class Program {

        /// <summary>
        /// Sends each argument as a line, captures it and reads it back through data trigger 1.
        /// </summary>
        public static void Main(string[] args) {
            // On Windows: RealtermIntf rt = new RealtermIntf();
            ComponentStandIn standIn = new ComponentStandIn();
            RealtermIntf rt = standIn;
            rt.OnTimer += () => Console.WriteLine("OnTimer");
            rt.OnCaptureCount += () => Console.WriteLine("OnCaptureCount");
            rt.OnCaptureStop += () => Console.WriteLine("OnCaptureStop");
            rt.OnDataTrigger += (index, timeout, data, size, reenable) =>
                Console.WriteLine("OnDataTrigger: trigger {0}, timeout {1}, \"{2}\", {3} chars, reenable {4}", index, timeout, data, size, reenable);

            rt.SelectTabSheet("Capture");
            rt.StartCapture();
            // With an empty start string and a line-feed end string, each sent line becomes one
            // packet without its line feed, and AutoEnable keeps the trigger armed after every
            // match.
            rt.DataTriggerSet(1, "", "^J", 0, 110, true, false, false);
            rt.EnableDataTrigger(1);
            foreach (string arg in args) {
                rt.PutString(arg);
                rt.PutChar((byte)'\n');
            }
            rt.StopCapture();

            Console.WriteLine("Terminal: " + standIn.TerminalText.Replace("\n", "\\n"));
            Console.WriteLine("Captured: " + standIn.CapturedText.Replace("\n", "\\n"));
            // Packets come out in the order they were matched, so arguments "ab" and "cd" print ab
            // and then cd. The loop stops on the "" given for an empty queue, but an empty
            // argument also makes an empty packet, which ends the loop there.
            for (string packet = rt.WaitforDataTrigger(110); packet != ""; packet = rt.WaitforDataTrigger(110)) {
                Console.WriteLine("WaitforDataTrigger: " + packet);
            }
            Console.WriteLine("DiskFree(0): {0} bytes", rt.DiskFree(0));
            Console.WriteLine("DiskSize(0): {0} bytes", rt.DiskSize(0));
            standIn.Tick();
            rt.Close();
        }
    }

}
