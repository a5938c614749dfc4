/*
 * Stores info pieces with one entry per ID: adding a piece whose ID is already stored merges the
 * two through InfoPiece.MergePieces instead of adding a second entry.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

[Serializable]
public class InfoMemory
{
    public List<InfoPiece> Pieces = new List<InfoPiece>();

    public void AddPiece(InfoPiece piece)
    {
        for (int i = 0; i < Pieces.Count; i++)
        {
            // The merged piece replaces the old one in place, and only the first matching ID is
            // merged.
            if (Pieces[i].ID == piece.ID)
            {
                Pieces[i] = InfoPiece.MergePieces(Pieces[i], piece);
                return;
            }
        }
        Pieces.Add(piece);
    }
}
