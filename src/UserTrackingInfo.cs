/*
 * Records who entered or changed a record and when, taking the current session's employee ID and
 * the local time. The private constructor means instances come only from the two factory methods,
 * which differ only in IsCreated.
 */
using System;

namespace MiviVik
{    
    public class UserTrackingInfo
    {
        #region Properties

        public Guid EnteredBy { get; private set; }
        public DateTime EnteredOn { get; private set; }
        /// <summary>
        /// True when made by CreateNew, false when made by CreateUpdate.
        /// </summary>
        public Boolean IsCreated { get; private set; }

        #endregion

        #region Constructors

        private UserTrackingInfo()
        { 
        }

        #endregion

        #region Public Methods

        public static UserTrackingInfo CreateNew()
        {
            // EnteredOn is local time from DateTime.Now, not UTC.
            return new UserTrackingInfo { EnteredBy = SessionManager.EmployeeID, EnteredOn = DateTime.Now, IsCreated = true };
        }

        public static UserTrackingInfo CreateUpdate()
        { 
            return new UserTrackingInfo { EnteredBy = SessionManager.EmployeeID, EnteredOn = DateTime.Now, IsCreated = false };
        }

        #endregion        
    }
}
