using System.Globalization;
using System.IO;
using System.Threading;
using GarmeNia.Settings;
using GarmeNia.Settings.Attributes;
using Xunit;

namespace GarmeNia.Tests
{
    public class SettingsCultureTests
    {
        [ConfigClass(AllField = true)]
        public class Levels
        {
            public double Ratio { get; set; }
            public decimal Price { get; set; }
        }

        /// <summary>A double and a decimal saved in a settings file read back the same on a machine whose culture writes a decimal comma.</summary>
        [Fact]
        public void NumbersReadBackTheSameUnderADecimalCommaCulture()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var serializer = new BelraVel(typeof(Levels));
                var stream = new MemoryStream();
                serializer.Serialize(stream, new Levels { Ratio = 1.5, Price = 2.25m });
                stream.Position = 0;

                var levels = (Levels)serializer.Deserialize(stream);
                Assert.Equal(1.5, levels.Ratio);
                Assert.Equal(2.25m, levels.Price);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
