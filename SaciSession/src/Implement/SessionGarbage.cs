using System;
using System.Threading;
using SaciEntities.Sessions;

namespace SaciSession.Implement
{
    /// <summary>
    /// Atributo para ejecutar el <c>SessionDAO.GarbageRelease()</c>
    /// </summary>
    [AttributeUsage(
        AttributeTargets.Class |
        AttributeTargets.Constructor |
        AttributeTargets.Field |
        AttributeTargets.Method |
        AttributeTargets.Property |
        AttributeTargets.Interface,
        AllowMultiple = true)]
    public class SessionGarbage : Attribute
    {
        // un solo hilo de limpieza por proceso, aunque el atributo se instancie muchas veces
        private static int started;

        public SessionGarbage() {
            Init();
        }
        internal void Init() {
            if (Interlocked.Exchange(ref started, 1) == 1)
                return;
            ThreadStart threadStart = new ThreadStart(new Garbage().Init);
            Thread workerThread = new Thread(threadStart);
            // en segundo plano: no impide que el proceso termine
            workerThread.IsBackground = true;
            // iniciar la ejecucion para limpiar las sessiones caducas
            workerThread.Start();
        }
    }

    public class Garbage { 
        //necesario wrapper de parámetros a funciones thread start para poder ser iniciadas
        //como hilos para utilizarse en el atributo
        public void Init() { 
            while (true) {
                SessionDAO sessionDAO = new SessionDAO();
                sessionDAO.GarbageRelease();
                // que duerma la tarea el tiempo limite de las sesiones
                Thread.Sleep(SessionDAO.GARBAGE_COLLECTOR_MAXLIMIT_MINUTES * 60 * 1000);
            }
        }  
    }
}
