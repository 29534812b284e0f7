/*
 * Checks the Java runtime layer built on .NET: java.lang strings, numbers and threads, java.util
 * collections, calendar, timer and random, and java.io streams and readers. Expected values are
 * mostly fixed Java results; where the result depends on the host, such as local time, time zone
 * or culture, the expectation is computed from .NET at run time. Small Runnable and TimerTask
 * subclasses record what ran and on which thread so the tests can assert on it afterwards.
 */
using System;
using System.Threading;
using System.IO;
using System.Text;
using java.io;
using java.lang;
using java.util;
using Xunit;

namespace ralnoVan.Tests
{
    public class JavaRuntimeTests
    {
        [Fact]
        public void StringCallsAndNumberParsing()
        {
            string s = "Hello World";
            // Java substring takes begin and end-exclusive indices: 6 to 11 gives "World".
            Assert.Equal("World", s.substring(6, 11));
            Assert.True(s.equalsIgnoreCase("hello world"));
            Assert.False(s.equals(null));
            // compareTo uses character codes: 'a' (97) is greater than 'B' (66), so the second
            // result is positive.
            Assert.True("a".compareTo("b") < 0 && "a".compareTo("B") > 0);
            StringBuffer sb = new StringBuffer("x").append(42).append('-').append(true);
            // "x42-true" becomes "<x42-true" after the insert, then deleting index 1 removes the
            // 'x', giving "<42-true".
            sb.insert(0, "<").deleteCharAt(1);
            Assert.Equal("<42-true", sb.toString());
            StringJava js = new StringJava("banana");
            Assert.Equal("nan", js.substring(2, 5));
            Assert.Equal("bxnana", js.replaceFirst("a", "x"));
            Assert.Equal("banana!", js.concat("!"));
            Assert.Equal("banana", js.toString());
            // Java split with limit 0 drops trailing empty strings; "banana" ends in 'a', so 0 and
            // -1 both give "ba", "a", "a".
            Assert.Equal(new[] { "ba", "a", "a" }, js.split("n", 0));
            Assert.Equal(new[] { "ba", "a", "a" }, js.split("n", -1));
            // 'Z' is 35 in radix 36; 'g' is outside radix 16, so digit gives -1.
            Assert.Equal(35, CharacterJava.digit('Z', 36));
            Assert.Equal(-1, CharacterJava.digit('g', 16));
            Assert.Equal(-17, Integer.parseInt("-17"));
            Assert.Equal("ff", Integer.toHexString(255));
            Assert.True(new Integer(3).compareTo(new Integer(5)) < 0);
            Assert.False(new Integer(7).Equals("7"));
            Assert.Equal(9000000000L, Long.parseLong("9000000000"));
            System.Globalization.CultureInfo old = System.Threading.Thread.CurrentThread.CurrentCulture;
            // de-DE uses a comma as decimal separator; parsing and formatting must still use '.',
            // and the culture is restored in finally.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                Assert.Equal(2.5, DoubleJava.parseDouble("2.5"));
                Assert.Equal("2.5", StringEx.valueOf(2.5));
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = old;
            }
        }

        [Fact]
        public void VectorStackHashtableAndEnumerations()
        {
            Vector v = new Vector();
            v.addElement("a");
            v.addElement("b");
            v.insertElementAt("c", 0);
            // "c" was inserted at 0, so removing "a" leaves c, b.
            v.removeElement("a");
            Assert.Equal(new object[] { "c", "b" }, v.toArray());
            Enumeration en = (Enumeration)v.elements();
            Assert.Equal("c", en.nextElement());
            Assert.True(en.hasMoreElements());
            Assert.Equal("b", en.nextElement());
            Assert.False(en.hasMoreElements());

            Stack st = new Stack();
            st.push("x");
            st.push("y");
            Assert.Equal("y", st.pop());
            Assert.Equal("x", st.peek());
            st.push(new Integer(7));
            st.push(new Integer(8));
            // search counts from the top starting at 1: 8 is at 1, 7 at 2, and a missing value
            // gives -1.
            Assert.Equal(2, st.search(new Integer(7)));
            Assert.Equal(-1, st.search(new Integer(9)));

            Hashtable h = new Hashtable();
            h.put(new Integer(7), "seven");
            // put returns the previous value, null for a new key.
            Assert.Null(h.put("k", "w"));
            Assert.Equal("w", h.put("k", "v"));
            // A different Integer instance with the same value finds the entry, so keys compare by
            // value.
            Assert.Equal("seven", h.get(new Integer(7)));
            Assert.Equal("v", h.remove("k"));
            Assert.Equal(1, h.size());
            Enumeration<object> keys = h.keys();
            Assert.Equal(new Integer(7), keys.nextElement());

            HashMap m = new HashMap();
            m.put("a", "1");
            Assert.True(m.containsKey("a"));
            Assert.Null(m.get("b"));
        }

        [Fact]
        public void DateCalendarAndTimeZone()
        {
            long utcMillis = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            Assert.InRange(SystemJava.currentTimeMillis(), utcMillis - 2000, utcMillis + 2000);
            Assert.InRange(new Date().getTime(), utcMillis - 2000, utcMillis + 2000);

            java.util.Calendar c = java.util.Calendar.getInstance();
            // 86400000 ms × 365 is 365 days, 1971-01-01 00:00 UTC since 1970 is not a leap year;
            // the calendar works in local time, so its hour matches the local conversion.
            c.setTime(new Date(86400000L * 365));
            DateTime local = new DateTime(1971, 1, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime();
            Assert.Equal(local.Hour, c.get(java.util.Calendar.HOUR_OF_DAY));
            c.set(java.util.Calendar.YEAR, 2020);
            // MONTH is zero-based, so 1 is February; 2020 is a leap year, and minutes carry over
            // from the earlier local time.
            c.set(java.util.Calendar.MONTH, 1);
            c.set(java.util.Calendar.DAY_OF_MONTH, 29);
            c.set(java.util.Calendar.HOUR_OF_DAY, 12);
            DateTime feb29 = new DateTime(2020, 2, 29, 12, local.Minute, 0, DateTimeKind.Local);
            Assert.Equal(new DateTimeOffset(feb29).ToUnixTimeMilliseconds(), c.getTime().getTime());
            // Month 3 is April, which has 30 days, so day 31 rolls over to May 1: month 4, day 1.
            c.set(java.util.Calendar.MONTH, 3);
            c.set(java.util.Calendar.DAY_OF_MONTH, 31);
            Assert.Equal(4, c.get(java.util.Calendar.MONTH));
            Assert.Equal(1, c.get(java.util.Calendar.DAY_OF_MONTH));
            Assert.False(c.equals(null));
            Assert.False(new Date().equals(null));

            // getRawOffset is expected to match the offset .NET reports for now, in milliseconds.
            Assert.Equal((int)System.TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).TotalMilliseconds, TimeZoneJava.getDefault().getRawOffset());
        }

        [Fact]
        public void RandomRepeatsForOneSeed()
        {
            // Two generators with one seed must produce the same numbers, and nextInt(10) stays
            // within 0 to 9.
            RandomJava a = new RandomJava(42), b = new RandomJava(42);
            for (int i = 0; i < 20; i++)
            {
                int n = a.nextInt(10);
                Assert.InRange(n, 0, 9);
                Assert.Equal(n, b.nextInt(10));
            }
            a.setSeed(5);
            b.setSeed(5);
            Assert.Equal(a.nextLong(), b.nextLong());
        }

        class CountTask : TimerTask
        {
            public CountdownEvent Left;
            /// <summary>
            /// The repeating task can fire after the count hits zero, and Signal on a zero count
            /// throws, so it signals only while the count is positive.
            /// </summary>
            public override void run() { if (Left.CurrentCount > 0) Left.Signal(); }
        }

        [Fact]
        public void TimerRunsOnceAndRepeatedly()
        {
            java.util.Timer timer = new java.util.Timer();
            CountTask once = new CountTask { Left = new CountdownEvent(1) };
            CountTask repeat = new CountTask { Left = new CountdownEvent(3) };
            timer.schedule(once, 0);
            // First run after 10 ms, then every 20 ms until three runs; cancel must return true
            // because runs were still scheduled.
            timer.schedule(repeat, 10, 20);
            Assert.True(once.Left.Wait(5000));
            Assert.True(repeat.Left.Wait(5000));
            Assert.True(repeat.cancel());
            timer.cancel();
        }

        [Fact]
        public void DataStreamsWriteAndReadBack()
        {
            ByteArrayOutputStream bos = new ByteArrayOutputStream();
            DataOutputStream dos = new DataOutputStream(bos);
            // writeUTF writes a 2-byte big-endian length and then the bytes: ü and ß take 2 bytes
            // each, so "Grüße" is 7 bytes, giving 0, 7, 'G'.
            dos.writeUTF("Grüße");
            dos.writeInt(-5);
            dos.writeLong(1L << 40);
            dos.writeBoolean(true);
            dos.writeDouble(2.5);
            dos.close();
            byte[] b = bos.toByteArray();
            Assert.Equal(new byte[] { 0, 7, (byte)'G' }, new[] { b[0], b[1], b[2] });

            DataInputStream dis = new DataInputStream(new ByteArrayInputStream(b));
            Assert.Equal("Grüße", dis.readUTF());
            Assert.Equal(-5, dis.readInt());
            Assert.Equal(1L << 40, dis.readLong());
            Assert.True(dis.readBoolean());
            Assert.Equal(2.5, dis.readDouble());
            // All written bytes have been read, so another readInt throws EOFException.
            Assert.Throws<EOFException>(() => dis.readInt());

            ByteArrayInputStream bis = new ByteArrayInputStream(new byte[] { 1, 2, 3 });
            bis.read();
            // The mark is set after the first byte; reset returns there, so the next read gives 2
            // again.
            bis.mark(0);
            Assert.Equal(2, bis.available());
            bis.read();
            bis.reset();
            Assert.Equal(2, bis.read());
        }

        [Fact]
        public void ReaderAndWriterWithEncoding()
        {
            ByteArrayOutputStream bos = new ByteArrayOutputStream();
            OutputStreamWriter w = new OutputStreamWriter(bos, "UTF-8");
            w.write("Grüße\n");
            w.close();
            Assert.Equal(Encoding.UTF8.GetBytes("Grüße\n"), bos.toByteArray());

            InputStreamReader r = new InputStreamReader(new ByteArrayInputStream(bos.toByteArray()), "UTF-8");
            // The reader counts characters, not bytes: after 'G', skip(2) passes "rü", leaving
            // "ße\n", then -1 at the end.
            Assert.Equal('G', r.read());
            Assert.Equal(2L, r.skip(2));
            char[] buf = new char[10];
            int n = r.read(buf, 0, buf.Length);
            Assert.Equal("ße\n", new string(buf, 0, n));
            Assert.Equal(-1, r.read());
        }

        [Fact]
        public void PrintStreamAndSystemOut()
        {
            ByteArrayOutputStream bos = new ByteArrayOutputStream();
            PrintStream ps = new PrintStream(bos);
            ps.print("a");
            ps.print(1);
            ps.println(true);
            // Offset 1 with length 1 writes only 'z'; println ends with Environment.NewLine.
            ps.write(new byte[] { (byte)'y', (byte)'z' }, 1, 1);
            ps.write('!');
            ps.append('c').print(2L);
            ps.flush();
            Assert.Equal("a1true" + Environment.NewLine + "z!c2", Encoding.UTF8.GetString(bos.toByteArray()));

            TextWriter old = System.Console.Out;
            StringWriter sw = new StringWriter();
            // SystemJava.out is expected to write through Console.Out, so redirecting it captures
            // the output; the old writer is restored in finally.
            System.Console.SetOut(sw);
            try
            {
                SystemJava.@out.print(5);
                SystemJava.@out.println("x");
            }
            finally
            {
                System.Console.SetOut(old);
            }
            Assert.Equal("5x" + Environment.NewLine, sw.ToString());
        }

        class Job : Runnable
        {
            public int ThreadId;
            public void run() { ThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId; }
        }

        [Fact]
        public void ThreadRunsRunnable()
        {
            Job job = new Job();
            java.lang.Thread t = new java.lang.Thread(job, "worker");
            t.start();
            t.join();
            Assert.NotEqual(0, job.ThreadId);
            // The runnable must run on a different thread, keep the given name and be finished
            // after join.
            Assert.NotEqual(System.Threading.Thread.CurrentThread.ManagedThreadId, job.ThreadId);
            Assert.Equal("worker", t.getName());
            Assert.False(t.isAlive());
        }

        class Sleeper : Runnable
        {
            public bool Woken;
            public void run()
            {
                // Sleeps 300 ms; an interrupt during the sleep surfaces as
                // ThreadInterruptedException and sets Woken.
                try { System.Threading.Thread.Sleep(300); } catch (ThreadInterruptedException) { Woken = true; }
            }
        }

        [Fact]
        public void WaitAndJoinWithZeroTimeoutAndInterrupt()
        {
            ObjectJava o = new ObjectJava();
            bool notified = false;
            // The notifier can take the lock only after wait releases it, and sets the flag before
            // notify, so the flag is true once wait returns; wait(0) waits without a time limit.
            System.Threading.Thread notifier = new System.Threading.Thread(() => { System.Threading.Thread.Sleep(200); lock (o) { notified = true; o.notify(); } });
            lock (o)
            {
                notifier.Start();
                o.wait(0);
                Assert.True(notified);
            }

            Sleeper sleeper = new Sleeper();
            java.lang.Thread t = new java.lang.Thread(sleeper);
            t.start();
            // join(0) waits without a time limit, so the 300 ms sleep has finished when it
            // returns.
            t.join(0);
            Assert.False(t.isAlive());

            t = new java.lang.Thread(sleeper);
            t.start();
            // isInterrupted must be true right after interrupt, and the same Sleeper records that
            // the sleep was broken.
            t.interrupt();
            Assert.True(t.isInterrupted());
            t.join();
            Assert.True(sleeper.Woken);
        }

        [Fact]
        public void ClassNamesAndSystemHelpers()
        {
            Class c = new Integer(1).getClass();
            Assert.Equal("java.lang.Integer", c.getName());
            // forName must return the same Class instance that getClass gave.
            Assert.Same(c, Class.forName(c.getName()));
            Assert.Throws<ClassNotFoundException>(() => Class.forName("java.lang.NoSuchClass"));

            // With 0 as first argument the array is empty; the measure pair only has to run
            // without throwing.
            Assert.Empty(SystemJava.ArrayInit<int>(0, 3));
            SystemJava.MeasureEnd(SystemJava.MeasureBegin("step"));
        }
    }
}
