// Stand-in for Azure[Sky] Dynamic Skybox (UnityEngine.AzureSky): the time controller keeps the
// time of day and date and moves them on over simulated time; weather profiles keep nothing here.
using System;

namespace UnityEngine.AzureSky
{
    public class AzureWeatherProfile : ScriptableObject
    {
    }

    public class AzureTimeController : MonoBehaviour
    {
        // Hour of the day, 0 to 24.
        private float timeline = 6f;

        // Minutes of simulated time for a full day; 0 stops the clock.
        private float dayLength = 24f;

        private DateTime date = DateTime.Today;

        private void Update()
        {
            if (dayLength <= 0f) return;
            timeline += Time.deltaTime * 24f / (dayLength * 60f);
            while (timeline >= 24f)
            {
                timeline -= 24f;
                date = date.AddDays(1);
            }
        }

        // The time of day as x = hours, y = minutes.
        public Vector2 GetTimeOfDay()
        {
            int hours = (int)Mathf.Floor(timeline);
            int minutes = Mathf.Min(59, (int)Mathf.Floor((timeline - hours) * 60f + 0.001f));
            return new Vector2(hours, minutes);
        }

        public void SetTimeline(float value)
        {
            timeline = Mathf.Clamp(value, 0f, 24f);
        }

        public void SetNewDayLength(float value)
        {
            dayLength = value;
        }
    }
}
