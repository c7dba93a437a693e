using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Billing
{
    /// <summary>A meter position (an address and a position there) that an account service bills from, for a period.</summary>
    public interface IAccountServicePosition : IComponent
    {
        int Position { get; }

        DateTime StartDateTime { get; }

        DateTime StopDateTime { get; }

        bool IsSubtractive { get; }

        int MoveInReading { get; }

        int MoveOutReading { get; }

        Result Load(DBOperativeCollection where);
    }
}
