/*
 * Keeps a stack of dice-state snapshots in the default Realm for undo. AddToEntry turns each Dice
 * into a RealmDice, mapping its type through DiceTypeDict, and saves them under a new timestamped
 * snapshot. Undo picks the newest snapshot by Created and rebuilds Dice objects from it, but does
 * not delete it; popping needs that snapshot passed to RemoveSnapshot. Clear empties every stored
 * die and snapshot at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xd6.Lib.DiceClasses;
using Xd6.Lib.Enums;
using Xd6.Lib.Models;
using Xd6.Lib.Models.Dice;

namespace Xd6.Lib.Repositories
{
    public class DiceUndoRepository
    {
        /// <summary>
        /// Returns null and sets entry to null when no snapshot exists; otherwise entry is the
        /// newest snapshot, still stored, so its ModValue, FilterState and ExtraDice stay readable.
        /// </summary>
        public List<Dice> Undo(out DiceManagerSnapshot entry)
        {
            var realm = Realms.Realm.GetInstance();
            entry = null;
            // Snapshots are ordered by Created, so the last one is the most recent push.
            if (realm.All<DiceManagerSnapshot>()?.OrderBy(x => x.Created).Any() == true)
            {
                entry = realm.All<DiceManagerSnapshot>()?.OrderBy(x => x.Created)?.Last();
                if (entry != null)
                {
                    var finalList = new List<Dice>();
                    var diceList = entry.DiceEntries;
                    foreach (var d in diceList)
                    {
                        // DiceType is stored as a byte and mapped back through DiceByteTypeDict,
                        // so it must stay the inverse of DiceTypeDict. The face is the stored
                        // OriginalValue, so the shift is not applied twice.
                        finalList.Add(new Dice(d.OriginalValue, Dictionaries.DiceByteTypeDict[d.DiceType])
                        {
                            ModValue = d.ModValue,
                            Enabled = d.Enabled,
                            Locked = d.Locked,
                            Discarded = d.Discarded
                        });
                    }

                    return finalList;
                }
            }

            return null;
        }

        public void RemoveSnapshot(DiceManagerSnapshot snapshot)
        {
            if (snapshot != null)
            {
                var realm = Realms.Realm.GetInstance();

                using (var trans = realm.BeginWrite())
                {
                    // Its dice go first, because removing a snapshot does not remove them.
                    foreach (var d in snapshot.DiceEntries.ToList()) realm.Remove(d);
                    realm.Remove(snapshot);
                    trans.Commit();
                }
            }
        }

        /// <summary>
        /// Both removals run in one write transaction, so dice and snapshots are emptied together.
        /// </summary>
        public void Clear()
        {
            var realm = Realms.Realm.GetInstance();
            realm.Write(() =>
            {
                realm.RemoveAll<RealmDice>();
                realm.RemoveAll<DiceManagerSnapshot>();
            });
        }

        /// <summary>
        /// Each Dice keeps Value and OriginalValue, but Undo rebuilds from OriginalValue and
        /// ModValue only; every DiceType must be a key in DiceTypeDict.
        /// </summary>
        public void AddToEntry(List<Dice> diceList, int modValue, int filterState, int extraDice)
        {
            var realm = Realms.Realm.GetInstance();
            var managerSnapshot = new DiceManagerSnapshot
            {
                Created = DateTimeOffset.Now,
                ModValue = modValue,
                FilterState = filterState,
                ExtraDice = extraDice
            };
            foreach (var d in diceList)
            {
                // The dice go into the unmanaged snapshot's list and are persisted with it by the
                // single Write below.
                managerSnapshot.DiceEntries.Add(new RealmDice
                {
                    DiceType = Dictionaries.DiceTypeDict[d.DiceType],
                    Value = d.Value,
                    OriginalValue = d.OriginalValue,
                    ModValue = d.ModValue,
                    Enabled = d.Enabled,
                    Locked = d.Locked,
                    Discarded = d.Discarded
                });
            }

            realm.Write(() =>
            {
                realm.Add(managerSnapshot);
            });
        }

        /// <summary>
        /// The count equals how many undo steps remain, since each AddToEntry adds one snapshot and
        /// each RemoveSnapshot takes one away.
        /// </summary>
        public int GetCount()
        {
            var realm = Realms.Realm.GetInstance();

            return realm.All<DiceManagerSnapshot>().Count();
        }
    }
}
