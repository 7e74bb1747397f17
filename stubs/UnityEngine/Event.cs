// Stand-in for UnityEngine.Event (engine immediate-mode GUI): the GUI event being handled; the frame
// loop hands each OnGUI pass a repaint event.
namespace UnityEngine
{
    public class Event
    {
        public static Event current { get; set; } = new Event();

        public EventType type { get; set; } = EventType.Repaint;
    }
}
