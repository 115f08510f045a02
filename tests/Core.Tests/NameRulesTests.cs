/*
 * Checks the name rules. The Profane extension finds banned words despite mixed case or spacing,
 * but not inside longer harmless words. ChangeName throws ArgumentException for names that are
 * short, blank, long, contain symbols, are non-Latin or are profane, and sends no request for
 * them. For a valid name, the server's answer decides whether it is kept and saved.
 */
using System;
using System.Threading.Tasks;
using PrinoZa.Repository;
using PrinoZa.WebServices;
using Xunit;
using Response = Core.Tests.TestServer.Response;

namespace Core.Tests
{
    public class NameRulesTests
    {
        [Theory]
        [InlineData("MotherFucker", true)]
        [InlineData("f u c k", true)]
        [InlineData("cock", true)]
        [InlineData("cockpit", false)]
        [InlineData("Assassin", false)]
        public void ProfanityIsFound(string name, bool profane)
        {
            Assert.Equal(profane, name.Profane());
        }

        [Theory]
        [InlineData("abc")]
        [InlineData("    ")]
        [InlineData("abcdefghijklmnopqrstu")]
        [InlineData("bad#name")]
        [InlineData("名前名前名前")]
        [InlineData("shithead")]
        public async Task BadNamesAreRefusedBeforeAnyRequest(string name)
        {
            CloudRepository repository = Repositories.New();
            // The server would accept anything, so an empty request list shows that the refusal
            // happened locally.
            TestEnvironment.Server.Reset(r => Response.Code(200));

            await Assert.ThrowsAsync<ArgumentException>(() => repository.ChangeName(name));

            Assert.Empty(TestEnvironment.Server.Requests);
            // The refused name must not reach the user object either.
            Assert.NotEqual(name, repository.User.Name);
        }

        [Fact]
        public async Task AnAcceptedNameIsKept()
        {
            CloudRepository repository = Repositories.New();
            // A PUT on the user answers 200, and other calls, such as creating the user, answer
            // 201.
            TestEnvironment.Server.Reset(r => Response.Code(r.Method == "PUT" ? 200 : 201));

            // accented Latin letters are allowed
            await repository.ChangeName("Árvíztűrő");

            Assert.Equal("Árvíztűrő", repository.User.Name);
            // The PUT to /users/{id} carries the new name in its username form field.
            Assert.Equal("Árvíztűrő", TestEnvironment.Server.RequestsTo("PUT", "/users/" + repository.User.Id)[0].Form["username"]);
            // Opening a new repository on the same storage shows that the new name was saved.
            Assert.Equal("Árvíztűrő", Repositories.Open().User.Name);
        }

        [Fact]
        public async Task ATakenNameIsNotKept()
        {
            CloudRepository repository = Repositories.New();
            string oldName = repository.User.Name;
            // A 409 on PUT becomes UsernameTakenException, and the old name must stay.
            TestEnvironment.Server.Reset(r => Response.Code(r.Method == "PUT" ? 409 : 201));

            await Assert.ThrowsAsync<UsernameTakenException>(() => repository.ChangeName("SomebodyElse"));

            Assert.Equal(oldName, repository.User.Name);
        }
    }
}
