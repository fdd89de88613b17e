/*
 * Plain data holder pairing an ltid string with a change in coins.
 */
using UnityEngine;
using JsonFx.Json;

namespace SponsorPay
{
    public class DeltaOfCoins
    {
        public DeltaOfCoins ()
        {
        }
        public string ltid {get ; set ;}
        public double deltaOfCoins {get ; set ;}
    }
}
