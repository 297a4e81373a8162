/*
 * Declares one generic callback that takes a tracking event argument of any type.
 */
namespace Percent.Event
{
	public interface ITrackingEventListener
	{
		void onTriggerTrackingEvent<T>(T arg);
	}
}
