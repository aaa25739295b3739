/*
 * Checks the protobuf protocol through Google.Protobuf. A Packets envelope carries each inner
 * message as an id plus its serialized bytes. The file descriptor should bind every message type
 * to its class. The encoding's repeated-field and merge rules are checked last. Each inner message
 * is parsed back with its own descriptor's parser, so decoding it does not depend on the id.
 */
using System;
using Google.Protobuf;
using Google.Protobuf.Reflection;
using Protocol;
using Xunit;

public class ProtocolTests
{
    // Job 21: packets of several kinds in one Packets, to bytes and back.
    [Fact]
    public void PacketsRoundTrip()
    {
        PacketInitialize init = new PacketInitialize { PlayerId = 2, HostName = "Arena", Entities = new Entities(), Players = new Players(),
            GameState = new PacketGameState { TimeRemaining = 90.5f, GameState = eGameState.Countdown } };
        init.Entities.EntityMap.Add(7, new Protocol.Entity { Definition = 1, PlayerId = 2, Rotation = 1.5f, Position = new FloatVec2 { X = 3, Y = -4 } });
        init.Players.PlayerList.Add(new Protocol.Player { Id = 2, Name = "Ann", Goals = 3, Team = eTeamName.Blue, Skin = new Skin { Body = 1 } });
        init.GameState.Teams.Add(new Team { Name = eTeamName.Red, Score = 2 });
        IMessage[] sent = { init, new PacketChat { PlayerId = 2, Message = "hi" }, new PacketTransform { Id = 7, Rotation = 0.5f, Position = new FloatVec2 { X = 1 } } };
        ePacketID[] ids = { ePacketID.Initialize, ePacketID.Chat, ePacketID.Transform };
        Packets packets = new Packets();
        for (int i = 0; i < sent.Length; i++)
        {
            // A Packet carries the inner message only as serialized bytes, next to the id that
            // names its kind.
            packets.Packet.Add(new Packet { Id = ids[i], Data = sent[i].ToByteString() });
        }
        Packets back = Packets.Parser.ParseFrom(packets.ToByteArray());
        // Protobuf messages compare by value, field by field, so this checks the whole tree.
        Assert.Equal(packets, back);
        for (int i = 0; i < sent.Length; i++)
        {
            Assert.Equal(ids[i], back.Packet[i].Id);
            // The parser is picked from the original message's descriptor, so each kind is parsed
            // back as its own class.
            Assert.Equal(sent[i], sent[i].Descriptor.Parser.ParseFrom(back.Packet[i].Data));
        }
    }

    // Job 21: the descriptor holds 33 messages, each bound to its class, all-default ones write nothing; ToString is JSON.
    [Fact]
    public void DescriptorBindsEveryMessage()
    {
        Assert.Equal(33, ProtocolReflection.Descriptor.MessageTypes.Count);
        foreach (MessageDescriptor d in ProtocolReflection.Descriptor.MessageTypes)
        {
            // Generated message classes have parameterless constructors. With every field at its
            // proto3 default, a message encodes to zero bytes.
            IMessage m = (IMessage)Activator.CreateInstance(d.ClrType);
            Assert.Same(d, m.Descriptor);
            Assert.Equal(0, m.CalculateSize());
        }
        // ToString writes JSON with lowerCamel field names.
        Assert.Equal("{ \"playerId\": 3, \"message\": \"hi\" }", new PacketChat { PlayerId = 3, Message = "hi" }.ToString());
    }

    // Job 21 rules: definitions keyed by numeric type, vertices repeated and appended, merging never clears to zero.
    [Fact]
    public void MessageRules()
    {
        Definitions defs = DefinitionManager.registerDefinitions();
        Definitions back = Definitions.Parser.ParseFrom(defs.ToByteArray());
        Assert.Equal(defs, back);
        Assert.Equal("Player", back.DefinitionMap[0].Resource);
        // Every map key must equal the numeric value of its definition's entity type.
        Assert.All(back.DefinitionMap, p => Assert.Equal(p.Key, (uint)p.Value.EntityType));

        Definition def = new Definition { EntityType = eEntityType.Fence };
        def.CollisionVerts.Add(new FloatVec2 { X = 1 });
        def.CollisionVerts.Add(new FloatVec2 { Y = 2 });
        Definition copy = Definition.Parser.ParseFrom(def.ToByteArray());
        Assert.Equal(def, copy);
        // Merging appends repeated fields, so the two vertices become four.
        copy.MergeFrom(def);
        Assert.Equal(4, copy.CollisionVerts.Count);

        Protocol.Entity e = new Protocol.Entity { Definition = 1, Rotation = 2, Position = new FloatVec2 { X = 1, Y = 2 } };
        // The merged message writes only Position.Y. Definition, Rotation and Position.X therefore
        // stay as they were, because zero values are never merged in.
        e.MergeFrom(new Protocol.Entity { Position = new FloatVec2 { Y = 5 } });
        Assert.Equal(new Protocol.Entity { Definition = 1, Rotation = 2, Position = new FloatVec2 { X = 1, Y = 5 } }, e);
    }
}
