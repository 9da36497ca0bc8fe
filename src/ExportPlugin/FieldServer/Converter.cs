/*
 * Copies text line by line from a reader to a writer, passing each line through the injected
 * replacer first.
 */
using System;
using System.IO;

namespace ExportPlugin.FieldServer
{
    public class Converter
    {
        readonly private IReplacer replacer;
        public Converter(IReplacer replacer)
        {
            this.replacer= replacer;
        }
        public void Iterate(StreamReader input, StreamWriter output)
        {
            string line = null;
            // Every written line gets the writer's newline, the last one included, and neither
            // stream is flushed or closed here.
            while ((line = input.ReadLine()) != null)
            {
                output.WriteLine(replacer.Replace(line));   
            }
        }
    }
}
