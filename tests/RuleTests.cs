using System.Collections.Generic;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RuleTests {

	[Fact]
	public void NextExcludingStaysInRangeAndSkipsTheExcluded(){
		GnatMisc.random = new System.Random(1);
		for (int i = 0; i < 200; i++){
			int one = GnatMisc.random.NextExcluding(4, i % 4);
			Assert.InRange(one, 0, 3);
			Assert.NotEqual(i % 4, one);
			List<int> lanes = new List<int> { i % 4, (i / 4) % 4 == i % 4 ? (i + 1) % 4 : (i / 4) % 4 };
			int many = GnatMisc.random.NextExcluding(4, lanes);
			Assert.InRange(many, 0, 3);
			Assert.DoesNotContain(many, lanes);
		}
	}

	[Fact]
	public void ModIsNeverNegative(){
		Assert.Equal(3, GnatMisc.mod(-1, 4));
		Assert.Equal(1, GnatMisc.mod(5, 4));
		Assert.Equal(0, GnatMisc.mod(-8, 4));
	}
}
