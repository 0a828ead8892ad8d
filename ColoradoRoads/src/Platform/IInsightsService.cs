/*
 * Single-method contract for logging an exception.
 */
using System;

namespace ColoradoRoads.Platform
{
    public interface IInsightsService
    {
        void LogError(Exception e);
    }
}
