/*
 * Picks the first extension number not in the reservation list, scanning up from a configured
 * starting value or down from the largest number of the configured digit length.
 */
using VeltaBex.Helpers;
using GarmeNia.ServiceLocator;
using VeltaBex;
using VeltaBex.Config.PBX;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace ZenvoNo
{
    [Export(typeof(VeltaBex.Helpers.INumberingService))]
    class NumberingService : VeltaBex.Helpers.INumberingService
    {
        private IReservationContainer reservationContainer;

        public NumberingService()
        {
            reservationContainer = ServiceLocator.GetService<IReservationContainer>();
        }

        public string GetFirstAvailableID(NumberAllocateDirection allocateDirection = NumberAllocateDirection.Bottom)
        {
            IPBXConfigStore cfg = ServiceLocator.GetService<IPBXConfigStore>();
            PBXConfig settings = cfg.Settings;

            int length = settings.ExtensionNameLength;
            string firstvalue = settings.ExtensionNameFirstValue.ToString();
            int firstPart;
            if(allocateDirection == NumberAllocateDirection.Top)
            {
                // For a length of 3 this starts at 999 and counts down.
                firstPart = (int)Math.Pow(10, length) - 1;
            }
            else
            {
                int.TryParse(firstvalue, out firstPart);
                // A first value whose digit count differs from the length is replaced by the
                // smallest number of that length; with length 3 and first value 50 the scan starts
                // at 100.
                if (firstvalue.Length != length)
                    firstPart = (int)Math.Pow(10, length - 1);
            }

            List<string> list = reservationContainer.GetReservedIDs();

            // The reserved list is read once; the loop stops at the first number absent from it
            // and has no upper or lower limit.
            while (list.Contains(firstPart.ToString()))
            {
                if (allocateDirection == NumberAllocateDirection.Bottom)
                    firstPart++;
                else
                    firstPart--;
            }

            return firstPart.ToString();
        }
    }
}
