/*
 * Locks named objects before running a sequence, like Using, but first checks at construction that
 * every named character is in the same place. Names that do not resolve to a character are skipped
 * by this check. The lock, run and unlock cycle in OnUpdate, OnFail and OnSucceed works the same
 * way as in Using.
 */
using Camelot.Entities;
using Camelot.Subactions;
using System.Collections.Generic;
using System.Linq;

namespace Camelot.Actions
{
	public class UsingLocal : Subaction, IUsing
	{
		Action sequence;
		List<string> objectsToLock;
		/// <summary>
		/// Place shared by the named characters, set by CheckPlace; it stays null if no characters
		/// are named.
		/// </summary>
		Place place;

		public override string Name => "UsingLocal";

		public override int ArgumentCount => 1;

		public UsingLocal(Action sequence, params string[] objectsToLock) : base(new string[] { sequence.ToString() })
		{
			this.objectsToLock = objectsToLock.Where(z => z != null).ToList();
			this.sequence = sequence;
			CheckPlace();
		}

		/// <summary>
		/// The first character found fixes the place; the first later character found elsewhere
		/// raises targetNotInPlace and ends the scan.
		/// </summary>
		protected void CheckPlace()
		{
			foreach (var name in objectsToLock)
			{
				var character = Place.Find(name)?.Character();

				if (character != null)
				{
					if (place != null)
					{
						if (place != character.CurrentPlace)
						{
							Error(ErrorMessages.targetNotInPlace);
							break;
						}
					}
					else
					{
						place = character.CurrentPlace;
					}
				}
			}
		}

		protected override void OnUpdate()
		{
			if (Status == Status.Running)
			{
				switch (sequence.Status)
				{
					case Status.Ready:
						// If the lock is refused, the sequence stays Ready and the lock is retried
						// on the next update.
						if (Locks.Lock(this, root, objectsToLock))
						{
							sequence.root = root;
							sequence.Start();
						}
						break;
					case Status.Running:
						sequence.Update();
						break;
					case Status.Succeeded:
						Succeed();
						break;
					case Status.Failed:
						Fail(sequence.StatusMessage);
						break;
				}
			}
		}

		protected override void OnStop()
		{
			sequence.Stop();
		}

		protected override void OnFail()
		{
			Locks.Unlock(this, objectsToLock);
		}

		protected override void OnSucceed()
		{
			Locks.Unlock(this, objectsToLock);
		}
	}
}
