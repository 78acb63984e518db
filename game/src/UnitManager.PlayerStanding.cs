/*
 * Keeps the player's standing with each faction tag and collects lists of objects for other
 * systems to use. Standing lives in per-faction string arrays of hostile, neutral and friendly
 * tags. GetStatusToPlayer reads those arrays. SetToNeutralToPlayer rebuilds them.
 * FixPlayerStanding calls SetToNeutralToPlayer, and for "Pirates" it also starts a timed coroutine
 * that later calls SetToHostileToPlayer. GatherAllLightningTargets and
 * CheckForHostilityWithinRange are coroutines that spread their work over many frames by yielding
 * after each item. printDevCode writes list sizes to the console.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class UnitManager : MonoBehaviour {
    /// <summary>
    /// Does nothing unless DisplayDevCode is set. Otherwise it calls ClearSightArrays and then
    /// prints the size of each unit list, one console line per group.
    /// </summary>
    public virtual void printDevCode() {
        if (!DisplayDevCode) {
            return;
        }
        ClearSightArrays();
        // The player line is the total followed by labelled hostile, friendly, neutral and missile
        // counts, e.g. "Player 5  H:3 F:1 N:0 M:2". The faction lines that follow print the same
        // five counts in the same order but without labels.
        print("Player " + PlayerUnitsList.length + " " + " H:" + PlayerHostileUnitsList.length + " F:" + FriendlyUnitsList.length + " N:" + NeutralUnitsList.length + " M:" + PlayerMissileList.length);
        print("allUnitsList " + allUnitsList.length);
        print("Pirate " + PirateUnitsList.length + " " + PirateHostileUnitsList.length + " " + PirateFriendlyUnitsList.length + " " + PirateNeutralUnitsList.length + " " + PirateMissileList.length);
        print("Terran " + TerranAllianceUnitsList.length + " " + TerranAllianceHostileUnitsList.length + " " + TerranAllianceFriendlyUnitsList.length + " " + TerranAllianceNeutralUnitsList.length + " " + TerranAllianceMissileList.length);
        print("Rogue Hydra " + RogueHydraUnitsList.length + " " + RogueHydraHostileUnitsList.length + " " + RogueHydraFriendlyUnitsList.length + " " + RogueHydraNeutralUnitsList.length + " " + RogueHydraMissileList.length);
        print("Hydra " + HydraUnitsList.length + " " + HydraHostileUnitsList.length + " " + HydraFriendlyUnitsList.length + " " + HydraNeutralUnitsList.length + " " + HydraMissileList.length);
        print("Monster " + MonsterUnitsList.length + " " + MonsterHostileUnitsList.length + " " + MonsterFriendlyUnitsList.length + " " + MonsterNeutralUnitsList.length + " " + MonsterMissileList.length);
        // These lines print only the hostile-list size for each faction. The labels repeat: "P" is
        // used first for the player and later for pirates, and "T" for Terran Alliance and later
        // for Tartarus, so the output has to be read by position.
        print("P " + PlayerHostileUnitsList.length);
        print("T " + TerranAllianceHostileUnitsList.length);
        print("H " + HydraHostileUnitsList.length);
        print("R " + RogueHydraHostileUnitsList.length);
        print("C " + CivilianHostileUnitsList.length);
        print("I " + IndependentHostileUnitsList.length);
        print("Ma " + MarsNationHostileUnitsList.length);
        print("M " + MonsterHostileUnitsList.length);
        print("P " + PirateHostileUnitsList.length);
        print("T " + TartarusHostileUnitsList.length);
        print("D " + DiiHostileUnitsList.length);
        return;
    }
    
    /// <summary>
    /// Endless coroutine that rebuilds LightningTargets about once per pass. Each pass takes
    /// missiles, then units, then Debris-tagged objects, then Loot-tagged objects, adding one
    /// object per frame, and then waits one second before starting again.
    /// </summary>
    public virtual System.Collections.IEnumerator GatherAllLightningTargets() {
        while (true) {
            // The flag is only checked at the top of each pass, so clearing it mid-pass lets that
            // pass finish first, and the coroutine ends before the next pass.
            if (!CheckLightningTargets) {
                yield break;
            }
            // A new array replaces the old one at the start of each pass. Anything reading
            // LightningTargets during a pass sees only the part gathered so far, e.g. just the
            // missiles.
            LightningTargets = new UnityScript.Lang.Array();
            var enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(GetInstance().AllMissiles);
            while (enumerator.MoveNext()) {
                var child = (GameObject)enumerator.Current;
                LightningTargets.Add(child);
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator, child);
                // Yielding after each addition means a pass over 200 objects spans at least 200
                // frames plus the one-second wait.
                yield return null;
            }
            var enumerator2 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(GetInstance().allUnitsList);
            while (enumerator2.MoveNext()) {
                var child = (GameObject)enumerator2.Current;
                LightningTargets.Add(child);
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator2, child);
                yield return null;
            }
            // The tag search is a snapshot taken when this phase starts. Debris or loot spawned
            // after that moment is only picked up on the next pass.
            var ListofItems = GameObject.FindGameObjectsWithTag("Debris");
            var enumerator3 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(ListofItems);
            while (enumerator3.MoveNext()) {
                var child = (GameObject)enumerator3.Current;
                LightningTargets.Add(child);
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator3, child);
                yield return null;
            }
            ListofItems = GameObject.FindGameObjectsWithTag("Loot");
            var enumerator4 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(ListofItems);
            while (enumerator4.MoveNext()) {
                var child = (GameObject)enumerator4.Current;
                LightningTargets.Add(child);
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator4, child);
                yield return null;
            }
            // The pause between passes is measured in scaled game time, because WaitForSeconds
            // uses scaled time.
            yield return new WaitForSeconds(1);
        }
    }
    
    /// <summary>
    /// Coroutine that gathers the distinct tags of units closer than range to pos. For each of
    /// those tags it then calls CheckForHostility in both directions against OwnTag. It works one
    /// unit per frame, so its effect arrives several frames after it is started.
    /// </summary>
    public virtual System.Collections.IEnumerator CheckForHostilityWithinRange(Vector3 pos, float range, string OwnTag) {
        var TagArray = new UnityScript.Lang.Array();
        print("Checking for hostility within range " + allUnitsList.length);
        var dist = default(float);
        var enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(allUnitsList);
        while (enumerator.MoveNext()) {
            var child = (GameObject)enumerator.Current;
            // The Unity boolean test skips entries that are null or whose object has been
            // destroyed while still in the list.
            if (child) {
                dist = (pos - child.transform.position).magnitude;
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator, child);
                // Only units strictly inside range count. With range 50, a unit at distance 50 is
                // skipped and one at 49.9 is kept.
                if (!(dist >= range)) {
                    // The first tag goes straight in. The duplicate search below then finds that
                    // tag, so it is not added a second time.
                    if (TagArray.length == 0) {
                        TagArray.Add(child.tag);
                        UnityScript.Lang.UnityRuntimeServices.Update(enumerator, child);
                    }
                    // A tag is added once, when none of those collected matches it, not on each
                    // collected tag that differs from it.
                    var found = false;
                    var enumerator2 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(TagArray);
                    while (enumerator2.MoveNext()) {
                        var tag = (string)enumerator2.Current;
                        if (tag == child.tag) {
                            found = true;
                            break;
                        }
                    }
                    if (!found) {
                        TagArray.Add(child.tag);
                        UnityScript.Lang.UnityRuntimeServices.Update(enumerator, child);
                        // When a new tag is added, one extra frame is yielded on top of the
                        // per-unit yield below.
                        yield return null;
                    }
                }
            }
            // Every list entry, in range or not, costs one frame, so a list of 300 units takes at
            // least 300 frames before any hostility check runs.
            yield return null;
        }
        print("Tag Array Length : " + TagArray.length);
        // Example: in-range tags Pirates and Monster with OwnTag "Player" give
        // CheckForHostility(Pirates, Player), (Player, Pirates), (Monster, Player) and (Player,
        // Monster), one pair per frame. If a unit carrying OwnTag is itself in range, OwnTag is
        // paired with itself.
        var enumerator3 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(TagArray);
        while (enumerator3.MoveNext()) {
            var tag = (string)enumerator3.Current;
            CheckForHostility(tag, OwnTag);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator3, tag);
            CheckForHostility(OwnTag, tag);
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator3, tag);
            yield return null;
        }
    }
    
    /// <summary>
    /// Looks up OwnTag in the player's friendly, hostile and neutral tag arrays, in that order, and
    /// returns the first match. A tag listed as both friendly and hostile therefore reports
    /// "Friendly".
    /// </summary>
    public virtual string GetStatusToPlayer(string OwnTag) {
        var behaviourTag = default(string);
        var enumerator = PlayerFriendlyTags.GetEnumerator();
        while (enumerator.MoveNext()) {
            behaviourTag = (string)enumerator.Current;
            if (behaviourTag == OwnTag) {
                return "Friendly";
            }
        }
        var enumerator2 = PlayerHostileTags.GetEnumerator();
        while (enumerator2.MoveNext()) {
            behaviourTag = (string)enumerator2.Current;
            if (behaviourTag == OwnTag) {
                return "Hostile";
            }
        }
        var enumerator3 = PlayerNeutralTags.GetEnumerator();
        while (enumerator3.MoveNext()) {
            behaviourTag = (string)enumerator3.Current;
            if (behaviourTag == OwnTag) {
                return "Neutral";
            }
        }
        // "Player" is returned for any tag found in none of the three arrays, including "Player"
        // itself and unknown tags.
        return "Player";
    }
    
    /// <summary>
    /// For one of eight known faction tags, it makes that faction and the player stop being hostile
    /// to each other. Any other tag leaves every array unchanged. "Pirates" also starts a timer
    /// that makes the pirates hostile again later.
    /// </summary>
    public virtual void FixPlayerStanding(string TargetTag) {
        if (TargetTag == "Terran Alliance") {
            var i = 0;
            // The loop re-reads PlayerHostileTags.Length on every step because
            // SetToNeutralToPlayer replaces the array with a shorter one while this loop is
            // running.
            while (i < PlayerHostileTags.Length) {
                if (PlayerHostileTags[i] == "Terran Alliance") {
                    SetToNeutralToPlayer("Terran Alliance");
                }
                i++;
            }
            // Unlike the removal done in SetToNeutralToPlayer, this sets matching slots to null in
            // place, so the array keeps its length. It also runs when the faction was not in the
            // player's hostile list, in which case nothing is added to the neutral lists.
            i = 0;
            while (i < TerranAllianceHostileTags.Length) {
                if (TerranAllianceHostileTags[i] == "Player") {
                    TerranAllianceHostileTags[i] = null;
                }
                i++;
            }
        }
        if (TargetTag == "Mars Nation") {
            var i = 0;
            while (i < PlayerHostileTags.Length) {
                if (PlayerHostileTags[i] == "Mars Nation") {
                    SetToNeutralToPlayer("Mars Nation");
                }
                i++;
            }
            i = 0;
            while (i < MarsNationHostileTags.Length) {
                if (MarsNationHostileTags[i] == "Player") {
                    MarsNationHostileTags[i] = null;
                }
                i++;
            }
        }
        if (TargetTag == "Dii") {
            var i = 0;
            while (i < PlayerHostileTags.Length) {
                if (PlayerHostileTags[i] == "Dii") {
                    SetToNeutralToPlayer("Dii");
                }
                i++;
            }
            i = 0;
            while (i < DiiHostileTags.Length) {
                if (DiiHostileTags[i] == "Player") {
                    DiiHostileTags[i] = null;
                }
                i++;
            }
        }
        if (TargetTag == "Tartarus") {
            var i = 0;
            while (i < PlayerHostileTags.Length) {
                if (PlayerHostileTags[i] == "Tartarus") {
                    SetToNeutralToPlayer("Tartarus");
                }
                i++;
            }
            i = 0;
            while (i < TartarusHostileTags.Length) {
                if (TartarusHostileTags[i] == "Player") {
                    TartarusHostileTags[i] = null;
                }
                i++;
            }
        }
        if (TargetTag == "Monster") {
            var i = 0;
            while (i < PlayerHostileTags.Length) {
                if (PlayerHostileTags[i] == "Monster") {
                    SetToNeutralToPlayer("Monster");
                }
                i++;
            }
            i = 0;
            while (i < MonsterHostileTags.Length) {
                if (MonsterHostileTags[i] == "Player") {
                    MonsterHostileTags[i] = null;
                }
                i++;
            }
        }
        if (TargetTag == "Independent") {
            var i = 0;
            while (i < PlayerHostileTags.Length) {
                if (PlayerHostileTags[i] == "Independent") {
                    SetToNeutralToPlayer("Independent");
                }
                i++;
            }
            i = 0;
            while (i < IndependentHostileTags.Length) {
                if (IndependentHostileTags[i] == "Player") {
                    IndependentHostileTags[i] = null;
                }
                i++;
            }
        }
        if (TargetTag == "Civilian") {
            var i = 0;
            while (i < PlayerHostileTags.Length) {
                if (PlayerHostileTags[i] == "Civilian") {
                    SetToNeutralToPlayer("Civilian");
                }
                i++;
            }
            i = 0;
            while (i < CivilianHostileTags.Length) {
                if (CivilianHostileTags[i] == "Player") {
                    CivilianHostileTags[i] = null;
                }
                i++;
            }
        }
        if (TargetTag == "Pirates") {
            var i = 0;
            while (i < PlayerHostileTags.Length) {
                if (PlayerHostileTags[i] == "Pirates") {
                    SetToNeutralToPlayer("Pirates");
                }
                i++;
            }
            i = 0;
            while (i < PirateHostileTags.Length) {
                if (PirateHostileTags[i] == "Player") {
                    PirateHostileTags[i] = null;
                }
                i++;
            }
            // The timer starts even if the pirates were not hostile before, so calling with
            // "Pirates" can lead to pirate hostility later either way.
            StartCoroutine_Auto(SetTempHostilityChangeToPirates());
        }
        return;
    }
    
    /// <summary>
    /// Keeps pirates non-hostile for PirateTempNoHostility one-second steps, then calls
    /// SetToHostileToPlayer("Pirates") and clears PirateTempAcive. Example: a value of 3 counts 2,
    /// 1, 0 and restores hostility after about three seconds. A value of 0 or less still waits one
    /// second first.
    /// </summary>
    public virtual System.Collections.IEnumerator SetTempHostilityChangeToPirates() {
        // Only one countdown runs at a time. A second call while one is active returns at once and
        // does not restart the remaining time.
        if (PirateTempAcive) {
            yield break;
        }
        PirateTempAcive = true;
        // The countdown always starts again from the full configured duration, unlike
        // StartTempHostilityChangeToPirates.
        PirateTempTimeLeft = PirateTempNoHostility;
        while (PirateTempAcive) {
            print("Loopin ");
            yield return new WaitForSeconds(1);
            PirateTempTimeLeft--;
            if (PirateTempTimeLeft <= 0) {
                break;
            }
            // If other code clears PirateTempAcive during a wait and time remains, the coroutine
            // exits here without restoring hostility. If the time runs out in that same step, the
            // break above wins and hostility is still restored.
            if (!PirateTempAcive) {
                yield break;
            }
        }
        // This runs only when the countdown reaches zero or below.
        SetToHostileToPlayer("Pirates");
        PirateTempAcive = false;
    }
    
    /// <summary>
    /// Same countdown as SetTempHostilityChangeToPirates, but it does not reload
    /// PirateTempTimeLeft, so it continues from whatever value is already stored. Example: with 5
    /// left it restores hostility after about five seconds.
    /// </summary>
    public virtual System.Collections.IEnumerator StartTempHostilityChangeToPirates() {
        if (PirateTempAcive) {
            yield break;
        }
        PirateTempAcive = true;
        // There is no cancellation check here. Clearing PirateTempAcive during a wait ends the
        // loop after the next decrement and still falls through to SetToHostileToPlayer.
        while (PirateTempAcive) {
            yield return new WaitForSeconds(1);
            PirateTempTimeLeft--;
            if (PirateTempTimeLeft <= 0) {
                PirateTempAcive = false;
                break;
            }
        }
        SetToHostileToPlayer("Pirates");
        PirateTempAcive = false;
    }
    
    /// <summary>
    /// Calls CheckForHostility with the target as the first argument and then with the player as
    /// the first argument, the same pair of calls CheckForHostilityWithinRange makes for each tag.
    /// </summary>
    public virtual void SetToHostileToPlayer(string TargetTag) {
        CheckForHostility(TargetTag, "Player");
        CheckForHostility("Player", TargetTag);
        return;
    }
    
    /// <summary>
    /// For one of eight known faction tags, it removes that tag from the player's hostile array and
    /// appends it to the player's neutral array. It then does the mirror change on the faction's
    /// own arrays, moving "Player" from hostile to neutral. Each array is rebuilt and replaced, not
    /// edited in place.
    /// </summary>
    public virtual void SetToNeutralToPlayer(string TargetTag) {
        var hostileTags = default(UnityScript.Lang.Array);
        var neutralTags = default(UnityScript.Lang.Array);
        var i = default(int);
        if (TargetTag == "Terran Alliance") {
            // The hostile tags are copied into a resizable UnityScript Array so that entries can
            // be removed. The field is only reassigned after the conversion back.
            hostileTags = new UnityScript.Lang.Array(PlayerHostileTags);
            i = 0;
            while (i < hostileTags.length) {
                // object.Equals compares the stored string by value. Null slots, such as those
                // left by FixPlayerStanding, never match and are carried over.
                if (object.Equals(hostileTags[i], TargetTag)) {
                    hostileTags.RemoveAt(i);
                }
                i++;
            }
            // ToBuiltin turns the Array back into a typed string[], which is the type the tag
            // fields require.
            PlayerHostileTags = hostileTags.ToBuiltin(typeof(string)) as string[];
            neutralTags = new UnityScript.Lang.Array(PlayerNeutralTags);
            // Push appends without checking for an existing entry, so calling this twice for the
            // same faction leaves the tag in the neutral array twice.
            neutralTags.Push(TargetTag);
            PlayerNeutralTags = neutralTags.ToBuiltin(typeof(string)) as string[];
            // Second half of the change: the faction's own arrays drop "Player" from hostile and
            // gain it in neutral, so the two sides stay in step.
            hostileTags = new UnityScript.Lang.Array(TerranAllianceHostileTags);
            i = 0;
            while (i < hostileTags.length) {
                if (object.Equals(hostileTags[i], "Player")) {
                    hostileTags.RemoveAt(i);
                }
                i++;
            }
            TerranAllianceHostileTags = hostileTags.ToBuiltin(typeof(string)) as string[];
            neutralTags = new UnityScript.Lang.Array(TerranAllianceNeutralTags);
            neutralTags.Push("Player");
            TerranAllianceNeutralTags = neutralTags.ToBuiltin(typeof(string)) as string[];
        }
        if (TargetTag == "Mars Nation") {
            hostileTags = new UnityScript.Lang.Array(PlayerHostileTags);
            i = 0;
            while (i < hostileTags.length) {
                if (object.Equals(hostileTags[i], TargetTag)) {
                    hostileTags.RemoveAt(i);
                }
                i++;
            }
            PlayerHostileTags = hostileTags.ToBuiltin(typeof(string)) as string[];
            neutralTags = new UnityScript.Lang.Array(PlayerNeutralTags);
            neutralTags.Push(TargetTag);
            PlayerNeutralTags = neutralTags.ToBuiltin(typeof(string)) as string[];
            hostileTags = new UnityScript.Lang.Array(MarsNationHostileTags);
            i = 0;
            while (i < hostileTags.length) {
                if (object.Equals(hostileTags[i], "Player")) {
                    hostileTags.RemoveAt(i);
                }
                i++;
            }
            MarsNationHostileTags = hostileTags.ToBuiltin(typeof(string)) as string[];
            neutralTags = new UnityScript.Lang.Array(MarsNationNeutralTags);
            neutralTags.Push("Player");
            MarsNationNeutralTags = neutralTags.ToBuiltin(typeof(string)) as string[];
        }
        if (TargetTag == "Dii") {
            hostileTags = new UnityScript.Lang.Array(PlayerHostileTags);
            i = 0;
            while (i < hostileTags.length) {
                if (object.Equals(hostileTags[i], TargetTag)) {
                    hostileTags.RemoveAt(i);
                }
                i++;
            }
            PlayerHostileTags = hostileTags.ToBuiltin(typeof(string)) as string[];
            neutralTags = new UnityScript.Lang.Array(PlayerNeutralTags);
            neutralTags.Push(TargetTag);
            PlayerNeutralTags = neutralTags.ToBuiltin(typeof(string)) as string[];
            hostileTags = new UnityScript.Lang.Array(DiiHostileTags);
            i = 0;
            while (i < hostileTags.length) {
                if (object.Equals(hostileTags[i], "Player")) {
                    hostileTags.RemoveAt(i);
                }
                i++;
            }
            DiiHostileTags = hostileTags.ToBuiltin(typeof(string)) as string[];
            neutralTags = new UnityScript.Lang.Array(DiiNeutralTags);
            neutralTags.Push("Player");
            DiiNeutralTags = neutralTags.ToBuiltin(typeof(string)) as string[];
        }
        if (TargetTag == "Tartarus") {
            hostileTags = new UnityScript.Lang.Array(PlayerHostileTags);
            i = 0;
            while (i < hostileTags.length) {
                if (object.Equals(hostileTags[i], TargetTag)) {
                    hostileTags.RemoveAt(i);
                }
                i++;
            }
            PlayerHostileTags = hostileTags.ToBuiltin(typeof(string)) as string[];
            neutralTags = new UnityScript.Lang.Array(PlayerNeutralTags);
            neutralTags.Push(TargetTag);
            PlayerNeutralTags = neutralTags.ToBuiltin(typeof(string)) as string[];
            hostileTags = new UnityScript.Lang.Array(TartarusHostileTags);
            i = 0;
            while (i < hostileTags.length) {
                if (object.Equals(hostileTags[i], "Player")) {
                    hostileTags.RemoveAt(i);
                }
                i++;
            }
            TartarusHostileTags = hostileTags.ToBuiltin(typeof(string)) as string[];
            neutralTags = new UnityScript.Lang.Array(TartarusNeutralTags);
            neutralTags.Push("Player");
            TartarusNeutralTags = neutralTags.ToBuiltin(typeof(string)) as string[];
        }
        if (TargetTag == "Monster") {
            hostileTags = new UnityScript.Lang.Array(PlayerHostileTags);
            i = 0;
            while (i < hostileTags.length) {
                if (object.Equals(hostileTags[i], TargetTag)) {
                    hostileTags.RemoveAt(i);
                }
                i++;
            }
            PlayerHostileTags = hostileTags.ToBuiltin(typeof(string)) as string[];
            neutralTags = new UnityScript.Lang.Array(PlayerNeutralTags);
            neutralTags.Push(TargetTag);
            PlayerNeutralTags = neutralTags.ToBuiltin(typeof(string)) as string[];
            hostileTags = new UnityScript.Lang.Array(MonsterHostileTags);
            i = 0;
            while (i < hostileTags.length) {
                if (object.Equals(hostileTags[i], "Player")) {
                    hostileTags.RemoveAt(i);
                }
                i++;
            }
            MonsterHostileTags = hostileTags.ToBuiltin(typeof(string)) as string[];
            neutralTags = new UnityScript.Lang.Array(MonsterNeutralTags);
            neutralTags.Push("Player");
            MonsterNeutralTags = neutralTags.ToBuiltin(typeof(string)) as string[];
        }
        if (TargetTag == "Independent") {
            hostileTags = new UnityScript.Lang.Array(PlayerHostileTags);
            i = 0;
            while (i < hostileTags.length) {
                if (object.Equals(hostileTags[i], TargetTag)) {
                    hostileTags.RemoveAt(i);
                }
                i++;
            }
            PlayerHostileTags = hostileTags.ToBuiltin(typeof(string)) as string[];
            neutralTags = new UnityScript.Lang.Array(PlayerNeutralTags);
            neutralTags.Push(TargetTag);
            PlayerNeutralTags = neutralTags.ToBuiltin(typeof(string)) as string[];
            hostileTags = new UnityScript.Lang.Array(IndependentHostileTags);
            i = 0;
            while (i < hostileTags.length) {
                if (object.Equals(hostileTags[i], "Player")) {
                    hostileTags.RemoveAt(i);
                }
                i++;
            }
            IndependentHostileTags = hostileTags.ToBuiltin(typeof(string)) as string[];
            neutralTags = new UnityScript.Lang.Array(IndependentNeutralTags);
            neutralTags.Push("Player");
            IndependentNeutralTags = neutralTags.ToBuiltin(typeof(string)) as string[];
        }
        if (TargetTag == "Civilian") {
            hostileTags = new UnityScript.Lang.Array(PlayerHostileTags);
            i = 0;
            while (i < hostileTags.length) {
                if (object.Equals(hostileTags[i], TargetTag)) {
                    hostileTags.RemoveAt(i);
                }
                i++;
            }
            PlayerHostileTags = hostileTags.ToBuiltin(typeof(string)) as string[];
            neutralTags = new UnityScript.Lang.Array(PlayerNeutralTags);
            neutralTags.Push(TargetTag);
            PlayerNeutralTags = neutralTags.ToBuiltin(typeof(string)) as string[];
            hostileTags = new UnityScript.Lang.Array(CivilianHostileTags);
            i = 0;
            while (i < hostileTags.length) {
                if (object.Equals(hostileTags[i], "Player")) {
                    hostileTags.RemoveAt(i);
                }
                i++;
            }
            CivilianHostileTags = hostileTags.ToBuiltin(typeof(string)) as string[];
            neutralTags = new UnityScript.Lang.Array(CivilianNeutralTags);
            neutralTags.Push("Player");
            CivilianNeutralTags = neutralTags.ToBuiltin(typeof(string)) as string[];
        }
        // The tag checked is "Pirates", but the arrays changed are the ones named Pirate.
        if (TargetTag == "Pirates") {
            hostileTags = new UnityScript.Lang.Array(PlayerHostileTags);
            i = 0;
            while (i < hostileTags.length) {
                if (object.Equals(hostileTags[i], TargetTag)) {
                    hostileTags.RemoveAt(i);
                }
                i++;
            }
            PlayerHostileTags = hostileTags.ToBuiltin(typeof(string)) as string[];
            neutralTags = new UnityScript.Lang.Array(PlayerNeutralTags);
            neutralTags.Push(TargetTag);
            PlayerNeutralTags = neutralTags.ToBuiltin(typeof(string)) as string[];
            hostileTags = new UnityScript.Lang.Array(PirateHostileTags);
            i = 0;
            while (i < hostileTags.length) {
                if (object.Equals(hostileTags[i], "Player")) {
                    hostileTags.RemoveAt(i);
                }
                i++;
            }
            PirateHostileTags = hostileTags.ToBuiltin(typeof(string)) as string[];
            neutralTags = new UnityScript.Lang.Array(PirateNeutralTags);
            neutralTags.Push("Player");
            PirateNeutralTags = neutralTags.ToBuiltin(typeof(string)) as string[];
        }
        // A tag matching none of the branches falls through to here with every array untouched.
        return;
    }
}
