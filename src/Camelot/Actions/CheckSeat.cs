/*
 * Claims a seat slot for a character, failing with chairOccupied if the slot cannot be taken.
 */
using Camelot.Entities;
using UnityEngine;

namespace Camelot.Actions
{
    public class CheckSeat : Subaction
    {
        public override string Name => "CheckSeat";
        public override int ArgumentCount => 2;

        [Arguments(typeof(Character), typeof(Seat))]
        public CheckSeat(params string[] args) : base(args)
        {
        }

        protected override void OnStart()
        {
            var character = Place.Find (Arguments[0]).Character();

            var go = Place.Find (Arguments[1]);

            var seat = go.GetComponent<Seat> ();
            var placeholder = go.GetComponent<SeatPosition> ();

            // The second argument may be a whole Seat, in which case its default position is used,
            // or a single SeatPosition component.
            if(seat)
            {
                placeholder = seat.GetPosition (seat.DefaultPosition);
            }

            // Occupying happens at once in OnStart, so the action never stays running.
            if (placeholder.CanOccupy(character))
            {
                placeholder.Occupy(character);
                Succeed();
            }
            else
            {
                Fail(ErrorMessages.chairOccupied);
            }
        }
    }
}
