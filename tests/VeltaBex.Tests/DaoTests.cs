using System;
using System.Linq;
using MongoDB.Driver;
using VeltaBex.Addressbook;
using VeltaBex.Addressbook.Dao;
using VeltaBex.CallHistory;
using VeltaBex.Config.Addressbook;
using Xunit;

namespace VeltaBex.Tests
{
// The DAOs keep their documents through the MongoDB driver stand-in; a new AppDomain is a restart.
public class DaoTests
{
    static void Set(object o, string prop, object v) { o.GetType().GetProperty(prop).SetValue(o, v); }

    [Fact]
    public void ContactsPagedSearchAfterRestart()
    {
        var tag = Guid.NewGuid().ToString("N").Substring(0, 8);
        var dao = new AddressbookContactsDao();
        foreach (var n in new[] { "Cecil", "Anna", "Bert", "Dora" })
            dao.Save(new AddressbookEntry { FirstName = n, Company = tag, MobileTel = "+36 (1) 234" });
        var e = dao.GetAll().First(x => x.Company == tag && x.FirstName == "Bert");
        Assert.False(string.IsNullOrEmpty(e.id));
        e.LastName = "Changed"; dao.Save(e);
        var restarted = AppDomain.CreateDomain("r", null, AppDomain.CurrentDomain.SetupInformation);
        restarted.SetData("tag", tag);
        restarted.DoCallBack(() => {
            int total;
            var page = new AddressbookContactsDao().GetEntriesPaged(1, 2, false, new AddressbookFilter { Company = (string)AppDomain.CurrentDomain.GetData("tag") }, out total);
            AppDomain.CurrentDomain.SetData("r", total + ":" + string.Join(",", page.Select(p => p.FirstName + p.LastName + p.MobileTel)));
        });
        Assert.Equal("4:BertChanged+361234,Anna+361234", restarted.GetData("r"));
        Assert.Equal(e.FirstName, dao.GetEntryById(e.id).FirstName);
        dao.Delete(e);
        Assert.Null(dao.GetEntryById(e.id));
    }

    [Fact]
    public void CallHistoryUpsertLogAndTrim()
    {
        var db = new MongoClient("mongodb://localhost").GetServer().GetDatabase("PhoneSystem");
        db.DropCollection("CallHistoryEntry");
        var dao = new CallHistoryDao();
        var start = DateTime.Now.AddDays(-1);
        var first = new CallHistoryEntry("100", "100", "200", "200", Ozeki.VoIP.PBX.Session.SessionState.Created, start);
        Set(first, "SessionId", "s-0"); Set(first, "MasterSessionId", "s-0");
        dao.Save(first);
        dao.Save(new CallHistoryLogEntry("s-0", "ringing"));
        var upd = new CallHistoryEntry("999", "9", "9", "9", Ozeki.VoIP.PBX.Session.SessionState.InCall, start);
        Set(upd, "SessionId", "s-0");
        dao.Save(upd);
        var got = new CallHistoryDao().GetCallHistoryEntryBySessionId("s-0");
        Assert.Equal("100", got.Source);
        Assert.Equal(Ozeki.VoIP.PBX.Session.SessionState.InCall, got.SessionState);
        Assert.Equal("ringing", got.LogEntries.Single().Log);
        Assert.Equal(start.ToString("o").Substring(0, 23), got.DateTime.ToString("o").Substring(0, 23));
        var coll = db.GetCollection<CallHistoryEntry>("CallHistoryEntry");
        for (int i = 1; i <= 1004; i++)
        {
            var c = new CallHistoryEntry("1", "1", "2", "2", Ozeki.VoIP.PBX.Session.SessionState.Created, start.AddMinutes(i));
            Set(c, "SessionId", "s-" + i); Set(c, "MasterSessionId", "s-" + i);
            coll.Save(c);
        }
        dao.TrimTables();
        Assert.Equal(1000, dao.Count());
        Assert.Null(dao.GetCallHistoryEntryBySessionId("s-0"));
        Assert.Null(dao.GetCallHistoryEntryBySessionId("s-4"));
        Assert.NotNull(dao.GetCallHistoryEntryBySessionId("s-5"));
    }
}
}
