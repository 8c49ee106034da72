/*
 * xUnit tests that pin the starting state of AppSession and AppSettings, how SetData keeps its
 * lists and sets the time, and how ZooplaCoUkUser reads the site's JSON, including explicit nulls.
 * Each test builds its own objects, so the tests share no state and can run in any order. Times
 * are checked by reading UtcNow before and after the call and requiring the stamp to fall between
 * the two.
 */
using Newtonsoft.Json;
using Xunit;

namespace Obsalin;

public class JobTests
{
	[Fact]
	public void NewSessionKeepsItsArgumentsAndStartsFromDefaults()
	{
		// Reading the clock first lets InRange prove that LastUpdate was set during construction.
		var before = DateTime.UtcNow;
		var cfg = new AppSettings();
		var session = new AppSession("c1", "run", cfg);

		Assert.Equal(("c1", "run"), (session.Code, session.Name));
		Assert.Same(cfg, session.Cfg);
		// All three text fields must start as empty strings, not null.
		Assert.All(new[] { session.LastProcess, session.SearchKeyword, session.Category }, text => Assert.Equal("", text));
		Assert.Equal((10, 1, 1), (session.TargetLimit, session.Page, session.ScrollKe));
		Assert.False(session.IsDebug || session.IsLoadImage || session.IsProcessing || session.IsStopScroll);
		Assert.Empty(session.Targets);
		Assert.Empty(session.Results);
		Assert.Empty(session.Logs);
		Assert.Empty(session.ListIds);
		Assert.Empty(session.ListIdsStr);
		Assert.Equal((0, 0, 0), (session.JmlInsert, session.JmlUpdate, session.JmlIgnored));
		// Checking Kind means a local or unspecified time fails even when its ticks fall inside
		// the range.
		Assert.Equal(DateTimeKind.Utc, session.LastUpdate.Kind);
		Assert.InRange(session.LastUpdate, before, DateTime.UtcNow);
	}

	[Fact]
	public void SetDataStoresTheListsAsGivenAndRestampsTheTime()
	{
		var session = new AppSession("c1", "run", new AppSettings());
		// Setting MinValue first means the range check below can pass only if SetData overwrites
		// the time.
		session.LastUpdate = DateTime.MinValue;
		var results = new List<Lead>();
		var before = DateTime.UtcNow;

		// A null log list is accepted and stored as it is. Adding to results after the call shows
		// that the list is kept by reference, not copied.
		session.SetData(results, null!);
		results.Add(new Lead());

		Assert.Same(results, session.Results);
		Assert.Single(session.Results);
		Assert.Null(session.Logs);
		Assert.Equal(DateTimeKind.Utc, session.LastUpdate.Kind);
		Assert.InRange(session.LastUpdate, before, DateTime.UtcNow);
	}

	[Fact]
	public void NewSettingsHaveTheirDefaults()
	{
		var cfg = new AppSettings();

		Assert.All(new[] { cfg.PhoneFormat, cfg.FilterPhoneInitial, cfg.Username, cfg.Password, cfg.FilterUrls },
			text => Assert.Equal("", text));
		Assert.False(cfg.IsSaveOnlyHasPhone);
		Assert.Equal((5, 15), (cfg.IntervalListMin, cfg.IntervalListMax));
		Assert.Equal((5, 15), (cfg.IntervalNextPageMin, cfg.IntervalNextPageMax));
		Assert.Equal((5, 15), (cfg.IntervalDetailMin, cfg.IntervalDetailMax));
	}

	[Fact]
	public void UserProfileReadsFromTheSiteJson()
	{
		// The JSON keys match the snake_case property names exactly as written.
		var user = JsonConvert.DeserializeObject<ZooplaCoUkUser>(
			"{\"data\":{\"id\":7,\"name\":\"Ann\",\"phone\":\"0123\",\"has_phone\":true,\"is_business\":true,"
			+ "\"images\":[{},{}],\"showroom_address\":{},\"locations\":[\"London\"]}}")!;

		Assert.Equal((7, "Ann", "0123"), (user.data!.id, user.data.name, user.data.phone));
		Assert.True(user.data.has_phone && user.data.is_business);
		Assert.Equal(2, user.data.images!.Length);
		Assert.NotNull(user.data.showroom_address);
		Assert.NotNull(user.data.locations);

		// Explicit JSON nulls leave these members null rather than creating empty objects.
		var bare = JsonConvert.DeserializeObject<ZooplaCoUkUser>(
			"{\"data\":{\"phone\":null,\"images\":null,\"showroom_address\":null}}")!;
		Assert.Null(bare.data!.phone);
		Assert.Null(bare.data.images);
		Assert.Null(bare.data.showroom_address);
		// A null data value gives a user whose data is null, with no exception thrown.
		Assert.Null(JsonConvert.DeserializeObject<ZooplaCoUkUser>("{\"data\":null}")!.data);
	}
}
