using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;

public sealed class WordFilter {
   public string Text;
   public Boolean IsEnabled;
   public string Title;
   public List<string> Words;
   public WordFilter(string @val, bool @auto) {
      Text = @val;
      IsEnabled = @auto;
   }
   public bool ContainsWord(string @s) {
      return Words.Contains( @s);
   }
}
