// Stand-in for the MEC coroutine package (Timing): coroutines yield the time on Timing's clock to
// resume at; the clock advances by Time.deltaTime each frame, and coroutines outlive scene loads.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace MEC
{
    public static class Timing
    {
        public static float LocalTime;
        static List<Routine> routines = new List<Routine>();

        class Routine
        {
            public IEnumerator<float> body;
            public float at;
        }

        public static void RunCoroutine(IEnumerator<float> body)
        {
            var routine = new Routine { body = body };
            routines.Add(routine);
            Resume(routine);
        }

        public static float WaitForSeconds(float seconds) => LocalTime + seconds;

        public static void KillCoroutines()
        {
            routines = new List<Routine>();
        }

        internal static void Step()
        {
            LocalTime += Time.deltaTime;
            foreach (var routine in routines.ToList().Where(r => r.at <= LocalTime))
            {
                if (routines.Contains(routine))
                {
                    Resume(routine);
                }
            }
        }

        static void Resume(Routine routine)
        {
            if (routine.body.MoveNext())
            {
                routine.at = routine.body.Current;
            }
            else
            {
                routines.Remove(routine);
            }
        }
    }
}
