/*
 * Checks the scheduling data in two ways. The shipped Ege sources are loaded into a
 * ScheduleManager, and the test checks that the exams, waves, subjects and regions are consistent
 * with each other. A wave source fed hand-written text must keep only its well-formed lines.
 */
using System.Linq;
using System.Text;
using Scheduler;
using Scheduler.Ege;
using Xunit;

namespace Evvetia.Tests
{
    public class SchedulerTests
    {
        [Fact]
        public void ShippedScheduleHasEveryExamsWaveAndSubject()
        {
            var schedule = new ScheduleManager(new ExamSourceEge(), new RegionSourceEge(), new SubjectSourceEge(), new WaveSourceEge());

            Assert.NotEmpty(schedule.Exams);
            // Each exam's wave code and subject code must match a loaded wave and a loaded
            // subject.
            Assert.All(schedule.Exams, exam =>
            {
                Assert.Contains(schedule.Waves, wave => wave.WaveCode == exam.WaveCode);
                Assert.Contains(schedule.Subjects, subject => subject.SubjectCode == exam.SubjectCode);
            });
            Assert.Contains(schedule.Exams, exam => exam.ExamDate == new System.DateTime(2030, 12, 31));
            // Region codes must be unique, so the count of distinct codes equals the count of
            // regions.
            Assert.Equal(schedule.Regions.Count, schedule.Regions.Select(x => x.RegionCode).Distinct().Count());
            Assert.All(schedule.Subjects, subject => Assert.True(subject.SubjectName.Length >= 3));
        }

        [Fact]
        public void MalformedScheduleLinesAreSkipped()
        {
            var waves = new TextWaveSource("WaveCode;WaveName\n1;Досрочный период\nxx;Ошибка\n2\n\n3;\n4;Основной период\n").Load();

            Assert.Equal(new[] { 1, 4 }, waves.Select(x => x.WaveCode));
        }

        /// <summary>
        /// Overrides GetResource so that Load parses the text given here instead of a built-in
        /// resource.
        /// </summary>
        private class TextWaveSource : WaveSource
        {
            private readonly string _text;

            public TextWaveSource(string text) => _text = text;

            protected override byte[] GetResource() => Encoding.UTF8.GetBytes(_text);
        }
    }
}
