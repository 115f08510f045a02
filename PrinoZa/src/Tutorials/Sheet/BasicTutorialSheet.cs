/*
 * Builds a fixed tutorial song chart and the ordered list of tutorial steps that is played over
 * it. The constructor fills the inherited Sheet with notes whose times are given in ticks.
 * GetSections then cuts the chart into time windows, and each lesson follows the same pattern over
 * one window: a demo, a prompt, the player's attempt and a praise message. Every section that
 * takes a time range reads the same Sheet, so the second-based windows in GetSections must stay in
 * step with the note times in the constructor. The accelerometer flag only changes which
 * instruction elements the drum lesson shows.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using PrinoZa.Entities;
using PrinoZa.Tutorials.Instruction;
using PrinoZa.Tutorials.Section;
using Point = PrinoZa.Entities.Point;

namespace PrinoZa.Tutorials.Sheet
{
    /// <summary>
    /// Holds no fields of its own: all chart data goes into the inherited Sheet, and all step data
    /// is rebuilt on each GetSections call.
    /// </summary>
    public sealed class BasicTutorialSheet : TutorialSheet
    {
        /// <summary>
        /// Note times are TimeSpan ticks of 100 ns, so 10470239 ticks is 1.047 s. Notes are
        /// appended in ascending order of their first point's time. Same-time pairs share an
        /// identical tick value. The chart falls into blocks that line up with the GetSections
        /// windows: single notes from 1.05 to 8.26 s, alternating notes from 10.38 to 17.59 s,
        /// paired notes from 19.62 to 26.81 s, drums from 29.82 to 36.54 s, multi-point notes from
        /// 39.14 to 53.77 s, true-flagged notes from 55.44 to 62.64 s, and a final mixed block from
        /// 64.89 to 79.75 s.
        /// </summary>
        public BasicTutorialSheet()
        {
            // A constant GUID, so every instance of this sheet reports the same Id.
            Id = Guid.Parse("b672b38d-63f8-4e84-96c9-2e331a69e89a");
            // One local is reused for every note. Each note is finished and added to Sheet.Notes
            // before the variable is pointed at the next one.
            Note note;
            // Each Point receives its owning note as its first argument, so the note has to exist
            // before its points can be created and added.
            note = new Note(Sheet, NoteType.Guitar, false);
            // First block, 1.05 s to 8.26 s: twelve single-point guitar notes, all with 0 as the
            // last Point argument. They fall inside the 0 to 8.5 s demo window and the 0 to 9 s
            // play window.
            note.Points.Add(new Point(note, true, new TimeSpan(10470239L), 0));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(17881986L), 0));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(25132156L), 0));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(32211978L), 0));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(39307796L), 0));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(49008023L), 0));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(56142134L), 0));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(63421521L), 0));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(70569642L), 0));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(77771881L), 0));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(80175513L), 0));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(82596399L), 0));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            // Second block, 10.38 s to 17.59 s: nine notes that alternate between 2 and -2,
            // followed by three notes at 0 from 17.11 s. All of them fall inside the 9 to 17.8 s
            // demo window.
            note.Points.Add(new Point(note, true, new TimeSpan(103800296L), 2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(111358785L), -2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(118277559L), 2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(125579057L), -2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(132679563L), 2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(139957272L), -2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(149470687L), 2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(156699751L), -2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(163897130L), 2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(171070652L), 0));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(173501875L), 0));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(175881305L), 0));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            // Third block, starting at 19.62 s. Alternating 2 and -2 runs surround four notes at 0
            // from 22.48 to 23.22 s, and the block ends with same-time pairs. Every note sits
            // inside the 18.3 to 27.3 s demo window.
            note.Points.Add(new Point(note, true, new TimeSpan(196187808L), 2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(199763180L), -2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(203387577L), 2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(207292630L), -2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(210543239L), 2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(214137792L), -2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(217815991L), 2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(221407560L), -2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(224799098L), 0));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(227439697L), 0));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(229757057L), 0));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(232191080L), 0));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(234594077L), 2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(238191751L), -2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(241856218L), 2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(245367873L), -2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(249029130L), 2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(252549062L), -2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(256159937L), 2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(259767873L), -2));
            Sheet.Notes.Add(note);
            // Same-time pairs begin here. Two notes share one tick value, 263408974 (26.34 s), and
            // carry opposite values, -2 and 2. Both members of each pair are built with an
            // identical trailing number triple.
            note = new Note(Sheet, NoteType.Guitar, false, 3, 3, 1);
            note.Points.Add(new Point(note, true, new TimeSpan(263408974L), -2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false, 3, 3, 1);
            note.Points.Add(new Point(note, true, new TimeSpan(263408974L), 2));
            Sheet.Notes.Add(note);
            // Second pair at 26.58 s. Its triple differs from the first pair's, and its values
            // appear in the reverse order, 2 then -2.
            note = new Note(Sheet, NoteType.Guitar, false, 4, 4, 2);
            note.Points.Add(new Point(note, true, new TimeSpan(265816626L), 2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false, 4, 4, 2);
            note.Points.Add(new Point(note, true, new TimeSpan(265816626L), -2));
            Sheet.Notes.Add(note);
            // Third pair at 26.81 s. This is the last note before the drum block, which leaves a
            // gap of about 3 s before 29.82 s.
            note = new Note(Sheet, NoteType.Guitar, false, 5, 5, 3);
            note.Points.Add(new Point(note, true, new TimeSpan(268144639L), -2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false, 5, 5, 3);
            note.Points.Add(new Point(note, true, new TimeSpan(268144639L), 2));
            Sheet.Notes.Add(note);
            // Drum block: eight single-point Drum notes from 29.82 to 36.54 s, spaced about 0.96 s
            // apart, all at 0. These are the only Drum notes in the chart, and they lie inside the
            // 27.8 to 37 s window that GetSections builds for drums.
            note = new Note(Sheet, NoteType.Drum, false);
            note.Points.Add(new Point(note, true, new TimeSpan(298206827L), 0));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Drum, false);
            note.Points.Add(new Point(note, true, new TimeSpan(307877603L), 0));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Drum, false);
            note.Points.Add(new Point(note, true, new TimeSpan(317461533L), 0));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Drum, false);
            note.Points.Add(new Point(note, true, new TimeSpan(327003884L), 0));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Drum, false);
            note.Points.Add(new Point(note, true, new TimeSpan(336627304L), 0));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Drum, false);
            note.Points.Add(new Point(note, true, new TimeSpan(346180285L), 0));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Drum, false);
            note.Points.Add(new Point(note, true, new TimeSpan(355804126L), 0));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Drum, false);
            note.Points.Add(new Point(note, true, new TimeSpan(365365448L), 0));
            Sheet.Notes.Add(note);
            // One note holding five points, from 39.14 s to 46.33 s. Its value changes from 2 to
            // -2 and then to 3 along the way. This is the first note in the chart with more than
            // one point.
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(391447079L), 2));
            note.Points.Add(new Point(note, true, new TimeSpan(408004744L), 2));
            note.Points.Add(new Point(note, true, new TimeSpan(429631711L), -2));
            note.Points.Add(new Point(note, true, new TimeSpan(446354230L), -2));
            note.Points.Add(new Point(note, true, new TimeSpan(463290050L), 3));
            Sheet.Notes.Add(note);
            // A two-point note from 46.80 s to 53.77 s at -3. It overlaps in time with the fifteen
            // single notes at 3 that follow it.
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(468007371L), -3));
            note.Points.Add(new Point(note, true, new TimeSpan(537684012L), -3));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            // Fifteen single notes at 3, from 46.81 s to 53.52 s and roughly 0.48 s apart. They
            // run alongside the held -3 note above them. All of them, and both multi-point notes,
            // end before the 54.3 s demo end.
            note.Points.Add(new Point(note, true, new TimeSpan(468088077L), 3));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(472749605L), 3));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(477650065L), 3));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(482442165L), 3));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(487238024L), 3));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(491995860L), 3));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(496779820L), 3));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(501624897L), 3));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(506383890L), 3));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(511129069L), 3));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(515933320L), 3));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(520941702L), 3));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(525620079L), 3));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(530523755L), 3));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(535192137L), 3));
            Sheet.Notes.Add(note);
            // Seventeen notes, from 55.44 s to 62.64 s, are the only ones in the chart built with
            // true as the third argument. They match the window whose text mentions star notes.
            // The 54.8 to 59 s demo covers only the first eight of them, while the 54.8 to 63.5 s
            // play window covers all seventeen.
            note = new Note(Sheet, NoteType.Guitar, true);
            note.Points.Add(new Point(note, true, new TimeSpan(554368685L), 2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, true);
            note.Points.Add(new Point(note, true, new TimeSpan(559318841L), -2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, true);
            note.Points.Add(new Point(note, true, new TimeSpan(564150832L), 1));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, true);
            note.Points.Add(new Point(note, true, new TimeSpan(567008820L), -1));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, true);
            note.Points.Add(new Point(note, true, new TimeSpan(571245936L), 3));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, true);
            note.Points.Add(new Point(note, true, new TimeSpan(576068373L), -2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, true);
            note.Points.Add(new Point(note, true, new TimeSpan(580826282L), 2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, true);
            note.Points.Add(new Point(note, true, new TimeSpan(585610392L), -3));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, true);
            note.Points.Add(new Point(note, true, new TimeSpan(592865098L), 2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, true);
            note.Points.Add(new Point(note, true, new TimeSpan(597560298L), -2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, true);
            note.Points.Add(new Point(note, true, new TimeSpan(602389747L), 3));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, true);
            note.Points.Add(new Point(note, true, new TimeSpan(604860903L), -3));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, true);
            note.Points.Add(new Point(note, true, new TimeSpan(609602374L), 2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, true);
            note.Points.Add(new Point(note, true, new TimeSpan(614413962L), -1));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, true);
            note.Points.Add(new Point(note, true, new TimeSpan(619306243L), 4));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, true);
            note.Points.Add(new Point(note, true, new TimeSpan(623940577L), -2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, true);
            note.Points.Add(new Point(note, true, new TimeSpan(626431964L), -2));
            Sheet.Notes.Add(note);
            // Final block, 64.89 s to 79.75 s. Mixed values between -4 and 4 come first, then
            // alternating 2 and -2 runs and four notes at 0 from 75.43 s. It fits inside the last
            // 63.5 to 80.5 s play window.
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(648885107L), 4));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(653436856L), -4));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(658085101L), 2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(660899098L), -2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(665522426L), 4));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(670323175L), -4));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(675059152L), 3));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(679890145L), -2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(687256032L), 2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(691882615L), -3));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(696611001L), 2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(699168775L), -2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(703890587L), 3));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(708706050L), -2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(713473405L), 4));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(718375334L), -3));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(720699503L), -3));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(726129176L), 2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(730304032L), -2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(732907859L), 2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(736678205L), -2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(739902458L), 2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(743834516L), -2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(747219287L), 2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(750853455L), -2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(754289192L), 0));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(756715825L), 0));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(759174019L), 0));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(761500891L), 0));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(763937477L), 2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(767617190L), -2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(771145085L), 2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(774853210L), -2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(778412977L), 2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(782157825L), -2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(785555749L), 2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false);
            note.Points.Add(new Point(note, true, new TimeSpan(789312535L), -2));
            Sheet.Notes.Add(note);
            // Closing same-time pairs at 79.27, 79.52 and 79.75 s. They reuse the three triples
            // from the earlier pairs, in the order 5, 3, 4 rather than 3, 4, 5.
            note = new Note(Sheet, NoteType.Guitar, false, 5, 5, 3);
            note.Points.Add(new Point(note, true, new TimeSpan(792735160L), -2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false, 5, 5, 3);
            note.Points.Add(new Point(note, true, new TimeSpan(792735160L), 2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false, 3, 3, 1);
            note.Points.Add(new Point(note, true, new TimeSpan(795161884L), 2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false, 3, 3, 1);
            note.Points.Add(new Point(note, true, new TimeSpan(795161884L), -2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false, 4, 4, 2);
            note.Points.Add(new Point(note, true, new TimeSpan(797519252L), -2));
            Sheet.Notes.Add(note);
            note = new Note(Sheet, NoteType.Guitar, false, 4, 4, 2);
            note.Points.Add(new Point(note, true, new TimeSpan(797519252L), 2));
            Sheet.Notes.Add(note);
        }

        /// <summary>
        /// Builds a fresh list on every call, so callers can change it without affecting later
        /// calls. The order of the list is the order in which steps run. Times are given in seconds
        /// of the same chart that the constructor fills. Each lesson repeats one pattern: an
        /// AutoPlaySection over a window, a YourTurnSection at that window's start, a
        /// UserPlaySection from the same start to about 0.5 s later, and a WatchSection at the play
        /// section's end. The lesson windows are 0 to 8.5/9, 9 to 17.8/18.3, 18.3 to 27.3/27.8,
        /// 27.8 to 37/37.5, 37.5 to 54.3/54.8, and 54.8 to 59/63.5 seconds.
        /// </summary>
        public override List<Section.Section> GetSections(bool accelerometer)
        {
            List<Section.Section> sections = new List<Section.Section>();
            // A single variable is reused for all six demo sections. Each one is added to the list
            // before the variable is replaced.
            AutoPlaySection autoPlaySection;

            // The welcome step is anchored at 0 s, the same start as the first demo.
            WelcomeSection welcomeSection = new WelcomeSection(
                TimeSpan.FromSeconds(0));
            // Every position in this method is a Vector2 with both components between 0 and 1, on
            // the same scale for text and pictures alike.
            welcomeSection.InstructionElements.Add(new TextInstructionElement(
                "Welcome to the PrinoZa Tutorial",
                new Vector2(0.5f, 0.4f)));
            sections.Add(welcomeSection);

            // The first demo window ends at 8.5 s, after the last note of the first block at 8.26
            // s.
            autoPlaySection = new AutoPlaySection(
                TimeSpan.FromSeconds(0), TimeSpan.FromSeconds(8.5));
            // The \r\n pairs are hard line breaks inside the on-screen text.
            autoPlaySection.InstructionElements.Add(new TextInstructionElement(
                "Listen to the music\r\nand tap to the beat",
                new Vector2(0.78f, 0.5f)));
            // The picture is placed on the left at x 0.22, opposite the text on the right at x
            // 0.78.
            autoPlaySection.InstructionElements.Add(new PictureInstructionElement(
                "GameScreen/Tutorial/Finger",
                new Vector2(0.22f, 0.5f)));
            sections.Add(autoPlaySection);

            // The prompt takes the demo's start time, 0 s, which marks the window that the player
            // is about to replay.
            sections.Add(new YourTurnSection(TimeSpan.FromSeconds(0)));

            // The player's window runs from 0 to 9 s, which is 0.5 s past the demo's end. The
            // float argument is different for each play section: 0.8 here, then 0.7, 0.6, 0.6,
            // 0.75, 0.65 and finally 0.0.
            sections.Add(new UserPlaySection(
                TimeSpan.FromSeconds(0), TimeSpan.FromSeconds(9),
                0.8f, Sheet));

            // Anchored at 9 s, the end of the preceding play window. The next lesson starts at
            // that same time.
            sections.Add(new WatchSection(
                TimeSpan.FromSeconds(9),
                "Well done!"));

            // The second lesson covers the alternating 2 and -2 block that starts at 10.38 s.
            autoPlaySection = new AutoPlaySection(
                TimeSpan.FromSeconds(9), TimeSpan.FromSeconds(17.8));
            autoPlaySection.InstructionElements.Add(new TextInstructionElement(
                "Hit below the notes\r\nwhen they reach\r\nthe arc",
                new Vector2(0.5f, 0.2f)));
            sections.Add(autoPlaySection);

            sections.Add(new YourTurnSection(TimeSpan.FromSeconds(9)));

            // The play window runs from 9 to 18.3 s, which becomes the start time of the next
            // praise step and the next lesson.
            sections.Add(new UserPlaySection(
                TimeSpan.FromSeconds(9), TimeSpan.FromSeconds(18.3),
                0.7f, Sheet));

            sections.Add(new WatchSection(
                TimeSpan.FromSeconds(18.3),
                "Nice!"));

            // The third lesson's window, 18.3 to 27.3 s, contains the same-time pairs at 26.34 to
            // 26.81 s that this text refers to.
            autoPlaySection = new AutoPlaySection(
                TimeSpan.FromSeconds(18.3), TimeSpan.FromSeconds(27.3));
            autoPlaySection.InstructionElements.Add(new TextInstructionElement(
                "Use two fingers to\r\ncatch the notes",
                new Vector2(0.5f, 0.2f)));
            sections.Add(autoPlaySection);

            sections.Add(new YourTurnSection(TimeSpan.FromSeconds(18.3)));

            // The play window ends at 27.8 s, so the last pair at 26.81 s is included.
            sections.Add(new UserPlaySection(
                TimeSpan.FromSeconds(18.3), TimeSpan.FromSeconds(27.8),
                0.6f, Sheet));

            sections.Add(new WatchSection(
                TimeSpan.FromSeconds(27.8),
                "Awesome!"));

            // The drum lesson's window, 27.8 to 37 s, holds all eight Drum notes in the chart.
            autoPlaySection = new AutoPlaySection(
                TimeSpan.FromSeconds(27.8), TimeSpan.FromSeconds(37));
            autoPlaySection.InstructionElements.Add(new TextInstructionElement(
                "These are drum notes",
                new Vector2(0.5f, 0.2f)));
            // The accelerometer flag decides this demo's elements: a movement hint plus a drum
            // animation element when it is true, and a second text line in the same place when it
            // is false.
            if (accelerometer)
            {
                autoPlaySection.InstructionElements.Add(new TextInstructionElement(
                    "Move your device to the rhythm",
                    new Vector2(0.5f, 0.82f)));

                // The element receives the section's own start and end instead of repeated
                // literals, so changing the window in the section constructor above also moves the
                // animation.
                DrumInstructionElement drumDemo1 = new DrumInstructionElement(
                    "GameScreen/Tutorial/Drum",
                    new Vector2(0.5f, 0.6f),
                    autoPlaySection.StartTime.Value,
                    autoPlaySection.EndTime,
                    Sheet);
                autoPlaySection.InstructionElements.Add(drumDemo1);
            }
            else
            {
                // On this branch the demo gets no drum element at all, only the text.
                autoPlaySection.InstructionElements.Add(new TextInstructionElement(
                "You can catch drum notes\r\njust like regular notes",
                new Vector2(0.5f, 0.82f)));
            }
            sections.Add(autoPlaySection);

            sections.Add(new YourTurnSection(TimeSpan.FromSeconds(27.8)));

            // Kept in a local variable, unlike the other play sections, because it has to be read
            // back for the drum element before it is added to the list.
            UserPlaySection userPlaySection = new UserPlaySection(
                TimeSpan.FromSeconds(27.8), TimeSpan.FromSeconds(37.5),
                0.6f, Sheet);
            // Only on the accelerometer path does the player's attempt get its own drum element.
            // Without the accelerometer, the play section has no instruction elements.
            if (accelerometer)
            {
                // A separate instance is made for the play section, and it is timed from that
                // section's 27.8 to 37.5 s window rather than the demo's.
                DrumInstructionElement drumDemo2 = new DrumInstructionElement(
                    "GameScreen/Tutorial/Drum",
                    new Vector2(0.5f, 0.6f),
                    userPlaySection.StartTime.Value,
                    userPlaySection.EndTime,
                    Sheet);
                userPlaySection.InstructionElements.Add(drumDemo2);
            }
            sections.Add(userPlaySection);

            sections.Add(new WatchSection(
                TimeSpan.FromSeconds(37.5),
                "You're drumming like a pro!"));

            // The hold lesson's window, 37.5 to 54.3 s, holds both multi-point notes. They span
            // 39.14 to 46.33 s and 46.80 to 53.77 s.
            autoPlaySection = new AutoPlaySection(
                TimeSpan.FromSeconds(37.5), TimeSpan.FromSeconds(54.3));
            autoPlaySection.InstructionElements.Add(new TextInstructionElement(
                "Hold your finger\r\non the screen!",
                new Vector2(0.5f, 0.2f)));
            sections.Add(autoPlaySection);

            sections.Add(new YourTurnSection(TimeSpan.FromSeconds(37.5)));

            // The play window ends at 54.8 s, after the two-point note finishes at 53.77 s.
            sections.Add(new UserPlaySection(
                TimeSpan.FromSeconds(37.5), TimeSpan.FromSeconds(54.8),
                0.75f, Sheet));

            sections.Add(new WatchSection(
                TimeSpan.FromSeconds(54.8),
                "You got it!"));

            // This demo is shorter than its play section, 4.2 s against 8.7 s, so it shows only
            // the first eight of the seventeen true-flagged notes.
            autoPlaySection = new AutoPlaySection(
                TimeSpan.FromSeconds(54.8), TimeSpan.FromSeconds(59));
            autoPlaySection.InstructionElements.Add(new TextInstructionElement(
                "Catching star notes note\r\ngives you star score",
                new Vector2(0.5f, 0.2f)));
            sections.Add(autoPlaySection);

            sections.Add(new YourTurnSection(TimeSpan.FromSeconds(54.8)));

            // There is no WatchSection after this play section. The list goes straight to the star
            // score step.
            sections.Add(new UserPlaySection(
                TimeSpan.FromSeconds(54.8), TimeSpan.FromSeconds(63.5),
                0.65f, Sheet));

            // The only section built with no time arguments. Its position in the list, between the
            // 63.5 s play end and the 63.5 s wait, is what places it in the sequence.
            StarScoreSection starScoreSection = new StarScoreSection();
            starScoreSection.InstructionElements.Add(new TextInstructionElement(
                "Activate the star score!",
                new Vector2(0.5f, 0.5f)));
            
            // The cursor's position near the lower right, at 0.95 and 0.92, is the spot the arrow
            // below is placed to lead toward.
            ScalingInstructionElement cursor = new ScalingInstructionElement(
                "GameScreen/Cursor/Fingerprint",
                new Vector2(0.95f, 0.92f));

            cursor.Opacity = 0.5f;
            // Scale keyframes: 1.4 at 0 s, down to 0.8 at 0.2 s, held at 0.8 until 0.8 s, and back
            // to 1.4 at 1.7 s. Times are given in ascending order.
            cursor.Add(1.4f, TimeSpan.FromSeconds(0.0));
            cursor.Add(0.8f, TimeSpan.FromSeconds(0.2));
            cursor.Add(0.8f, TimeSpan.FromSeconds(0.8));
            cursor.Add(1.4f, TimeSpan.FromSeconds(1.7));
            starScoreSection.InstructionElements.Add(cursor);

            // The arrow sits at 0.81 and 0.71, up and to the left of the cursor, and is turned by
            // its Rotation value.
            PictureInstructionElement arrow = new PictureInstructionElement(
                "GameScreen/Tutorial/Arrow",
                new Vector2(0.81f, 0.71f));
            arrow.Opacity = 0.85f;
            arrow.Rotation = 0.655f; 
            starScoreSection.InstructionElements.Add(arrow);

            sections.Add(starScoreSection);

            // Anchored at 63.5 s, the same time the last play section starts. The second TimeSpan
            // is 1.5 s.
            WaitSection waitSection = new WaitSection(
                TimeSpan.FromSeconds(63.5), TimeSpan.FromSeconds(1.5));
            waitSection.InstructionElements.Add(new TextInstructionElement(
                "With star score you\r\nget double points",
                new Vector2(0.5f, 0.5f)));
            sections.Add(waitSection);

            // The last step covers 63.5 to 80.5 s, which contains the final block of notes ending
            // at 79.75 s. No demo or praise step is built for this window. The float argument here
            // is 0.0, the lowest value of any play section.
            sections.Add(new UserPlaySection(
                TimeSpan.FromSeconds(63.5), TimeSpan.FromSeconds(80.5),
                0.0f, Sheet));

            // The list holds 27 sections when the accelerometer flag is true or false. The flag
            // only changes the contents of the drum lesson's elements.
            return sections;
        }
    }
}
