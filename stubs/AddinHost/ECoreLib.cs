// Stand-in for the add-in manager's stream library (ECoreLib): a stream of texts, longs and
// doubles, written and read in order. Size(EC_STREAM_WRITE) is the number of items in the stream,
// Size(EC_STREAM_READ) the number still to be read; Seek moves the read or write position.
using System;
using System.Collections.Generic;

namespace ECoreLib
{
    public enum EC_STREAM_TYPE { EC_STREAM_READ = 1, EC_STREAM_WRITE = 2, EC_STREAM_READWRITE = 3 }

    public interface ECStream
    {
        void set_Seek(EC_STREAM_TYPE type, int position);
        int Size(EC_STREAM_TYPE type);
        string ReadText();
        int ReadLong();
        double ReadDouble();
        void WriteText(string value);
        void WriteLong(int value);
        void WriteDouble(double value);
    }

    public class ECStreamClass : ECStream
    {
        private readonly List<object> items = new List<object>();
        private int readPosition;
        private int writePosition;

        public IReadOnlyList<object> Items { get { return items; } }

        public void set_Seek(EC_STREAM_TYPE type, int position)
        {
            if (type != EC_STREAM_TYPE.EC_STREAM_WRITE)
                readPosition = position;
            if (type != EC_STREAM_TYPE.EC_STREAM_READ)
                writePosition = position;
        }

        public int Size(EC_STREAM_TYPE type)
        {
            return type == EC_STREAM_TYPE.EC_STREAM_READ ? items.Count - readPosition : items.Count;
        }

        private T Read<T>()
        {
            if (readPosition >= items.Count)
                throw new InvalidOperationException("The stream holds no more items.");
            object item = items[readPosition];
            if (!(item is T))
                throw new InvalidCastException("Item " + readPosition + " is " + item.GetType().Name + ", not " + typeof(T).Name + ".");
            readPosition++;
            return (T)item;
        }

        public string ReadText() { return Read<string>(); }
        public int ReadLong() { return Read<int>(); }
        public double ReadDouble() { return Read<double>(); }

        private void Write(object item)
        {
            if (writePosition < items.Count)
                items[writePosition] = item;
            else
                items.Add(item);
            writePosition++;
        }

        public void WriteText(string value) { Write(value); }
        public void WriteLong(int value) { Write(value); }
        public void WriteDouble(double value) { Write(value); }
    }
}
