/*
 * Holds a named, switchable word list and checks single words against it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;

public sealed class WordFilter {
   public string Name;
   public Boolean IsEnabled;
   public string Folder;
   public List<string> Words;
   public WordFilter(string name, bool isEnabled) {
      Name = name;
      IsEnabled = isEnabled;
   }
   public bool ContainsWord(string word) {
      // Words is not set by the constructor and must be assigned before this call. Matching is
      // exact and case-sensitive.
      return Words.Contains( word);
   }
}
