/*
 * Counts down to a moment up to two hours ahead and keeps it across sessions as two Vector3 values
 * in PlayerPrefsX: dateVideo holds year, month and day, and dateHour holds hour, minute and
 * second. Start rebuilds the remaining seconds from them, and Update subtracts each frame's time.
 * When the count reaches zero, ResetVectors stores zero vectors, which Start reads as no countdown
 * pending. SetTimeNextVideo sets a target two hours from now and saves it.
 */
using UnityEngine;
using System;

public class Timer : Singleton<Timer> {


        #region Variables
        /// <summary>
        /// When true, SetTimeNextVideo aims four minutes ahead instead of two hours.
        /// </summary>
        bool test = false;
	    Vector3 target_hours;

        Vector3 dateVideo;
        Vector3 dateHour;

        float time_left_seconds;

        public float Time_left_seconds
        {
            get { return time_left_seconds; }

        }

        #endregion


        #region Monobehavior Methods
        void Start () {


        dateVideo = PlayerPrefsX.GetVector3("dateVideo", Vector3.zero);
        dateHour = PlayerPrefsX.GetVector3("dateHour", Vector3.zero);

        // no se ha puesto la fecha del siguiente video
        if (dateVideo == Vector3.zero) {
            ResetVectors();
            time_left_seconds = 0;
        }
        else {
            // Only reached with a non-zero stored date, because a year of zero would make the
            // DateTime constructor in getSecondsLeft throw.
            time_left_seconds = getSecondsLeft((int)dateVideo.x, (int)dateVideo.y, (int)dateVideo.z, (int)dateHour.x, (int)dateHour.y, (int)dateHour.z);

            // A result of 0 means the stored moment has passed or is out of range, so the saved
            // vectors are cleared.
            if (time_left_seconds == 0)
            {
                ResetVectors();
                time_left_seconds = 0;
            }
        }
    }
	
	void Update () {

        // Runs only while a countdown is active. On the frame the count drops to zero or below,
        // the value is clamped to 0 and the stored date is cleared.
        if (time_left_seconds > 0) {
                time_left_seconds -= Time.deltaTime;

                if (time_left_seconds <= 0)
                {
                    ResetVectors();
                    time_left_seconds = 0;
                }
        }
    }
	#endregion

	#region Timer Methods


    public void Initialize() { }


        /// <summary>
        /// Returns the seconds from now to the given local time if that time falls today or
        /// tomorrow and is at most 7300 seconds away, otherwise 0. For example, with now at
        /// 23:30:00 and the target tomorrow at 01:30:00, chosen is (1+24)*3600 + 30*60 = 91800,
        /// actual is 23*3600 + 1800 = 84600, and the result is 7200.
        /// </summary>
        public int getSecondsLeft(int year, int month, int day, int hours, int minutes, int seconds)
        {
            bool dateIsTomorrow = false;
            DateTime chosenDateTime = new DateTime(year, month, day, hours, minutes, seconds);
            DateTime actualDateTime = DateTime.Now;
            int days_between = (chosenDateTime.Date - actualDateTime.Date).Days;

            // SI LA FECHA QUE HE ELEGIDO ES AYER
            if (days_between < 0 || days_between > 1) {
                    // Error: No se puede elegir una fecha pasada
                    return 0;
                }

                // Sumamos los días que faltan
                if (days_between > 0) {
                    dateIsTomorrow = true;
                }

                int chosen_seconds;

                if (dateIsTomorrow == true) {
                    chosen_seconds = ((chosenDateTime.Hour+24) * 60 * 60) + (chosenDateTime.Minute * 60) + chosenDateTime.Second;
                } else {
                    chosen_seconds = (chosenDateTime.Hour * 60 * 60) + (chosenDateTime.Minute * 60) + chosenDateTime.Second;
                }

                int actual_seconds = ((actualDateTime.Hour) * 60 * 60) + (actualDateTime.Minute * 60) + actualDateTime.Second;

                // Targets now or in the past give zero or less and return 0; the 7300 limit leaves
                // 100 seconds above the two-hour span.
                int seconds_left = chosen_seconds - actual_seconds;
                // max time we can reach is 2 hours: 7200seconds 
                if (seconds_left <= 0 || seconds_left > 7300) {
                    return 0;
                } else {
                return seconds_left;
                }

        }

        void SetTimeNextVideo() {
            DateTime time_final;
            


            // Almacenamos la información del tiempo restante en los vectores
            if (test)
            {
                time_final = DateTime.Now.AddMinutes(4);
            }
            else
            {
                time_final = DateTime.Now.AddHours(2); // Elegimos una fecha de 2h
            }
            // Almacenamos los vectores en formato vector3
            dateVideo = new Vector3(time_final.Year, time_final.Month, time_final.Day);
            dateHour = new Vector3(time_final.Hour, time_final.Minute, time_final.Second);

            // Recomputed through getSecondsLeft so that the live count matches what Start would
            // rebuild from the saved vectors.
            time_left_seconds = getSecondsLeft((int)dateVideo.x, (int)dateVideo.y, (int)dateVideo.z, (int)dateHour.x, (int)dateHour.y, (int)dateHour.z);

            PlayerPrefsX.SetVector3("dateVideo", dateVideo);
            PlayerPrefsX.SetVector3("dateHour", dateHour);
        }

        void ResetVectors()
        {

            dateVideo = Vector3.zero;
            dateHour = Vector3.zero;


            PlayerPrefsX.SetVector3("dateVideo", dateVideo);
            PlayerPrefsX.SetVector3("dateHour", dateHour);

        }


	#endregion
}
