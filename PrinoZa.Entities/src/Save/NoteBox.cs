/*
 * Stores one note as a version-0 box: its type, a star flag and a list of points, each made of a
 * play position and a pitch. The two lists are parallel, so index i of PlayPositions and index i
 * of Pitches together form point i.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PrinoZa.Entities;
using DalviLia.Framework;
using DalviLia.Framework.IO;

namespace PrinoZa.Save
{
    public class NoteBox : FullBox
    {
        public NoteType NoteType { get; set; }
        public bool StarScore { get; set; }
        public List<TimeSpan> PlayPositions { get; private set; }
        public List<int> Pitches { get; private set; }
        
        public NoteBox() :base(Utils.ToUInt32("note"), 0)
        {
            NoteType = NoteType.Guitar;
            StarScore = false;
            PlayPositions = new List<TimeSpan>();
            Pitches = new List<int>();
        }

        protected override void Read(Stream input)
        {
            base.Read(input);

            NoteType = (NoteType)input.ReadInt32();
            StarScore = input.ReadBoolean();
            // Clearing first keeps points from an earlier read from mixing with the new ones.
            PlayPositions.Clear();
            Pitches.Clear();
            // The count prefix tells Read how many position-pitch pairs follow; a count of 0
            // leaves both lists empty.
            int pointCount = input.ReadInt32();
            for (int i=0;i<pointCount;i++)
            {
                PlayPositions.Add(input.ReadTimeSpan());
                Pitches.Add(input.ReadInt32());
            }
        }

        protected override void Write(Stream output)
        {
            base.Write(output);

            // The format stores one count for both lists, so mismatched lengths are rejected. For
            // example, 3 positions and 2 pitches throw before any note fields are written.
            if (PlayPositions.Count != Pitches.Count)
                throw new System.ArgumentException();

            output.WriteInt32((int)NoteType);
            output.WriteBoolean(StarScore);
            output.WriteInt32(PlayPositions.Count);
            for (int i=0;i<PlayPositions.Count;i++)
            {
                output.WriteTimeSpan(PlayPositions[i]);
                output.WriteInt32(Pitches[i]);
            }
        }
    }
}
