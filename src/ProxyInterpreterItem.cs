/*
 * Plain data shapes for JSON messages about a baccarat table: bets, balances, table limits, screen
 * size and table switching. Each outer class groups the nested types of one message kind. Each
 * graph starts either from an envelope with id, type and args, or from a wrapper with log, then
 * type and value. The types hold no logic, constructors or defaults, so every reference property
 * starts null and every number starts zero until a serializer or caller sets it. Many shapes
 * repeat with only the bet side changed, so pick the group whose bet types carry the side you
 * need.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Windows.Forms;

/// <summary>
/// Outer container with no members of its own. Inner types are always named by their full path, as
/// ProxyInterpreterItem.Group.Type. That keeps references clear where nested names such as System,
/// Exception, Object and Class match framework type names.
/// </summary>
public sealed class ProxyInterpreterItem
{
    // 伺服器訊息
    public sealed class StrategyFactoryListener
    {
        /// <summary>
        /// Action part of a Banker-side message: a name plus the chips placed. Twin shapes for
        /// Player and Tie sit in SchemaParserException and DescriptorFactoryListener.
        /// </summary>
        public sealed class InfoQueueConfig
        {
            public string name { get; set; }
            /// <summary>
            /// Holds only a Banker amount. It stays null unless set, so check it before reading
            /// Banker.
            /// </summary>
            public ProxyInterpreterItem.StrategyFactoryListener.RequestListenerDispatcher chips { get; set; }
        }
        public sealed class Invocation
        {
            /// <summary>
            /// Carries the id of the request this message answers. Keep it as a string, as given,
            /// so leading zeros or non-numeric ids are not lost.
            /// </summary>
            public string replyId { get; set; }
            public string gameId { get; set; }
            /// <summary>
            /// Typed long, so values above int.MaxValue (2,147,483,647) still fit. Declaring it int
            /// would fail on a large timestamp.
            /// </summary>
            public long timestamp { get; set; }
            /// <summary>
            /// The nested action. Reading action.chips.Banker needs both links to be non-null.
            /// </summary>
            public ProxyInterpreterItem.StrategyFactoryListener.InfoQueueConfig action { get; set; }
            public string tableId { get; set; } //桌號
            /// <summary>
            /// This and openMwTables stay 0 when absent, so 0 cannot tell "absent" apart from a
            /// real zero.
            /// </summary>
            public int mwLayout { get; set; }
            public int openMwTables { get; set; }
            public int appVersion { get; set; }
            public string orientation { get; set; }
        }
        public sealed class RequestListenerDispatcher
        {
            /// <summary>
            /// The only bet field in this group, so a Player or Tie amount in the same JSON has
            /// nowhere to land here.
            /// </summary>
            public int Banker { get; set; }
        }
        public sealed class Value
        {
            /// <summary>
            /// Envelope fields: id and type pick the request, and args carries the Invocation
            /// payload. Same id/type/args pattern as the other command shapes below.
            /// </summary>
            public string id { get; set; }
            public string type { get; set; }
            public ProxyInterpreterItem.StrategyFactoryListener.Invocation args { get; set; }
        }

    }

    public sealed class SetterCodeState
    {
        public sealed class ContextManagerAuth
        {
            // 玩家訊息 (Player Messages)
            public string type { get; set; }
            /// <summary>
            /// Payload of a balance message. Its balance here is int, while several bet snapshots
            /// below use decimal. Copying a decimal balance into this type needs an explicit cast,
            /// which drops any fraction.
            /// </summary>
            public ProxyInterpreterItem.SetterCodeState.WrapperWatcherState value { get; set; }
        }

        public sealed class RecordWatcherProperty
        {
            /// <summary>
            /// Root of the balance message. The path log, value, balance passes through two
            /// references that may be null.
            /// </summary>
            public ProxyInterpreterItem.SetterCodeState.ContextManagerAuth log { get; set; }
        }

        public sealed class WrapperWatcherState
        {
            // 貨幣單位 (Currency, e.g., "NT$", "THB,", "JPY")
            public string currency { get; set; }

            // 玩家可下注本金餘額
            public int balance { get; set; }
            /// <summary>
            /// Kept as a string, apart from balance, so it can be matched to the message that
            /// triggered the update.
            /// </summary>
            public string updateBalanceMessageId { get; set; }

            // 有三種 channel-wp、channel-mp、channel-ontable
            public string channel { get; set; }
            // "landscape", "portrait"
            public string orientation { get; set; }
        }
    }

    public sealed class PropertyPrototypeExporter
    {
        /// <summary>
        /// Has no properties at all. Reading args into it keeps nothing of the incoming arguments,
        /// whatever their shape.
        /// </summary>
        public sealed class Role
        {
        }

        public sealed class ManagerInterpreterItem
        {
            // "chipSelected", "userBetHistory", "bettingInProgress", "completeBetting", "clearDesk"
            public string id { get; set; }
            /// <summary>
            /// Together with id, this tells message kinds apart. args carries no data to branch on,
            /// so any branching has to use these two strings.
            /// </summary>
            public string type { get; set; }

            // 因為 "chipSelected" 和 "userBetHistory" 的結構不一致，如果需要辨識的話要注意參數。
            public ProxyInterpreterItem.PropertyPrototypeExporter.Role args { get; set; }
        }
    }

    public sealed class SchemaParserException
    {
        public sealed class IssuerParserException
        {
            public string name { get; set; }
            /// <summary>
            /// Player-side counterpart of the Banker chips in StrategyFactoryListener. Only Player
            /// is kept.
            /// </summary>
            public ProxyInterpreterItem.SchemaParserException.Status chips { get; set; }
        }

        public sealed class Page
        {
            /// <summary>
            /// Same fields as the Banker-side Invocation, so code that builds both must fill each
            /// one on its own. The two types share no base type to convert through.
            /// </summary>
            public string replyId { get; set; }
            public string gameId { get; set; }
            /// <summary>
            /// long, like the Banker-side timestamp. Keep the two in step so both sides read the
            /// same range.
            /// </summary>
            public long timestamp { get; set; }
            public ProxyInterpreterItem.SchemaParserException.IssuerParserException action { get; set; }
            public string tableId { get; set; }
            public int mwLayout { get; set; }
            public int openMwTables { get; set; }
            public int appVersion { get; set; }
            public string orientation { get; set; }
        }

        public sealed class Status
        {
            /// <summary>
            /// Player amount. It defaults to 0 when unset, the same as a real zero bet.
            /// </summary>
            public int Player { get; set; }
        }

        public sealed class ConfigurationTagReader
        {
            public string id { get; set; }
            public string type { get; set; }
            /// <summary>
            /// Envelope of the Player-side request. The id/type strings choose the meaning, and
            /// args carries the Page payload.
            /// </summary>
            public ProxyInterpreterItem.SchemaParserException.Page args { get; set; }
        }
    }

    //玩家當前訊息
    public sealed class ThreadCodeState
    {
        public sealed class RecordWrapperBridge
        {
            //金額
            public int amount { get; set; }
            /// <summary>
            /// Together with amount and limited, this records how one side settled for the
            /// Banker-side snapshot. All three are int/bool, so an unset entry reads as 0, 0,
            /// false.
            /// </summary>
            public int payoff { get; set; }
            /// <summary>
            /// false is also the default, so an unset entry cannot be told apart from "not
            /// limited".
            /// </summary>
            public bool limited { get; set; }
        }

        public sealed class IndexerModelSerializer
        {
            /// <summary>
            /// Banker amount as first placed. confirmed holds the accepted figure with payoff and
            /// limit data, so the two can differ.
            /// </summary>
            public ProxyInterpreterItem.ThreadCodeState.Method originalBet { get; set; }
            /// <summary>
            /// Null unless the incoming snapshot has a confirmed Banker entry. Check it before
            /// reading confirmed.Banker.amount.
            /// </summary>
            public ProxyInterpreterItem.ThreadCodeState.ProductListenerDispatcher confirmed { get; set; }
            public string layout { get; set; }
            public string orientation { get; set; }
            /// <summary>
            /// Width and height of the game view. Both are int and default to 0 when absent.
            /// </summary>
            public ProxyInterpreterItem.ThreadCodeState.ConfigWrapperBridge gameDimensions { get; set; }
            // 有三種 channel-wp、channel-mp、channel-ontable
            public string channel { get; set; }
            // 本金餘額
            public decimal balance { get; set; }
            //貨幣
            public string currency { get; set; }
            //桌貨幣小注
            public int tableMinLimit { get; set; }
            //桌貨幣大注 
            public int tableMaxLimit { get; set; }
            //桌子編號
            public string tableId { get; set; }
            /// <summary>
            /// Bets as a bare Banker number. confirmed above holds the detailed settlement for the
            /// same side.
            /// </summary>
            public ProxyInterpreterItem.ThreadCodeState.DecoratorTestEntry bets { get; set; }
            // 假設 "baccarat"
            public string gameType { get; set; }
            // 遊戲場號
            public string gameId { get; set; }
            // 當下網頁 "new Date().toString()"
            public string gameTime { get; set; }
            /// <summary>
            /// Stored as a string, the same as gameTime above. Nothing here parses or checks it.
            /// </summary>
            public string userAgent { get; set; }
        }

        public sealed class DecoratorTestEntry
        {
            // 莊家值
            public int Banker { get; set; }
        }

        public sealed class ProductListenerDispatcher
        {
            /// <summary>
            /// The only side this snapshot keeps in confirmed. Confirmed Player or Tie data has no
            /// slot in this group.
            /// </summary>
            public ProxyInterpreterItem.ThreadCodeState.RecordWrapperBridge Banker { get; set; }
        }

        // 方法參數
        public sealed class CallbackWrapperSpec
        {
            public string type { get; set; }
            /// <summary>
            /// Holds the Banker-side snapshot. Reach it as log.value from ProxyOrderService.
            /// </summary>
            public ProxyInterpreterItem.ThreadCodeState.IndexerModelSerializer value { get; set; }
        }

        public sealed class ConfigWrapperBridge
        {
            /// <summary>
            /// Int pixel sizes. 0 for both means unset.
            /// </summary>
            public int width { get; set; }
            public int height { get; set; }
        }

        public sealed class Method
        {
            /// <summary>
            /// Banker amount as first placed. It pairs with confirmed.Banker.amount, and the two
            /// can differ.
            /// </summary>
            public int Banker { get; set; }
        }

        public sealed class ProxyOrderService
        {
            /// <summary>
            /// Root of the Banker-side snapshot: log, then type and value, then
            /// IndexerModelSerializer.
            /// </summary>
            public ProxyInterpreterItem.ThreadCodeState.CallbackWrapperSpec log { get; set; }
        }
    }

    public sealed class Consumer
    {
        public sealed class Exporter
        {
            /// <summary>
            /// The only argument, a long. It has the same range as the timestamp fields, so long
            /// values are not cut off.
            /// </summary>
            public long t { get; set; }
        }

        public sealed class ConfigWatcherProperty
        {
            public string id { get; set; }
            public string type { get; set; }
            /// <summary>
            /// Envelope whose args carries just the single number t. id and type choose the
            /// request.
            /// </summary>
            public ProxyInterpreterItem.Consumer.Exporter args { get; set; }
        }
    }
    public sealed class DescriptorFactoryListener
    {
        public sealed class Field
        {
            public string name { get; set; }
            /// <summary>
            /// Tie-side chips. Completes the set of one-side action shapes next to the Banker and
            /// Player groups.
            /// </summary>
            public ProxyInterpreterItem.DescriptorFactoryListener.Attribute chips { get; set; }
        }

        public sealed class MethodProxyMessage
        {
            /// <summary>
            /// Mirrors the Banker and Player Invocation fields one to one. A new field added to one
            /// of the three must be added to the others by hand.
            /// </summary>
            public string replyId { get; set; }
            public string gameId { get; set; }
            public long timestamp { get; set; }
            public ProxyInterpreterItem.DescriptorFactoryListener.Field action { get; set; }
            // 桌子編號
            public string tableId { get; set; }
            public int mwLayout { get; set; }
            public int openMwTables { get; set; }
            public int appVersion { get; set; }
            public string orientation { get; set; }
        }

        public sealed class Attribute
        {
            /// <summary>
            /// Tie amount. It defaults to 0, so an absent Tie reads as a zero bet.
            /// </summary>
            public int Tie { get; set; }
        }

        public sealed class ParameterParserException
        {
            public string id { get; set; }
            public string type { get; set; }
            /// <summary>
            /// Envelope of the Tie-side request, carrying MethodProxyMessage as args.
            /// </summary>
            public ProxyInterpreterItem.DescriptorFactoryListener.MethodProxyMessage args { get; set; }
        }
    }

    public sealed class Specification
    {
        public sealed class StructWatcherState
        {
            /// <summary>
            /// Player-side bets value in the snapshot. Compare with originalBet.Player and
            /// confirmed.Player.amount.
            /// </summary>
            public int Player { get; set; }
        }

        public sealed class AuthenticationManagerAuth
        {
            /// <summary>
            /// Player amount as first placed, apart from the settled figures in confirmed.
            /// </summary>
            public ProxyInterpreterItem.Specification.ValInterpreterContainer originalBet { get; set; }
            /// <summary>
            /// Only Player is kept under confirmed in this group. Tie and Banker confirmations need
            /// the Comparator or Registry shapes.
            /// </summary>
            public ProxyInterpreterItem.Specification.MessageOrderFilter confirmed { get; set; }
            // "desktop", "mobile"
            public string layout { get; set; }
            /// <summary>
            /// The field comments list values for layout only. orientation is free text here,
            /// matched only by whatever the sender puts in it.
            /// </summary>
            public string orientation { get; set; }
            /// <summary>
            /// Game view size through the Composer type, which has the same int width/height as the
            /// other size types but is its own type.
            /// </summary>
            public ProxyInterpreterItem.Specification.Composer gameDimensions { get; set; }
            // 有三種 channel-wp、channel-mp、channel-ontable
            public string channel { get; set; }
            // 本金餘額
            public decimal balance { get; set; }
            // 貨幣
            public string currency { get; set; }
            //桌貨幣小注
            public int tableMinLimit { get; set; }
            //桌貨幣大注
            public int tableMaxLimit { get; set; }
            // 桌子編號
            public string tableId { get; set; }
            /// <summary>
            /// Holds only Player. Snapshots with more sides use ComparatorCodeInstance (Player and
            /// Tie) or Registry (Banker and Tie).
            /// </summary>
            public ProxyInterpreterItem.Specification.StructWatcherState bets { get; set; }
            // 假設 "baccarat"
            public string gameType { get; set; }
            // 遊戲場號
            public string gameId { get; set; }
            // 當下網頁 "new Date().toString()"
            public string gameTime { get; set; }
            /// <summary>
            /// Raw string. It is stored, not parsed or checked.
            /// </summary>
            public string userAgent { get; set; }
        }

        public sealed class MessageOrderFilter
        {
            /// <summary>
            /// Settlement entry for Player: amount, payoff and limited.
            /// </summary>
            public ProxyInterpreterItem.Specification.ProccesorStructPolicy Player { get; set; }
        }

        public sealed class Composer
        {
            public int width { get; set; }
            public int height { get; set; }
        }

        // 下注金額
        public sealed class ValInterpreterContainer
        {
            /// <summary>
            /// Player amount from originalBet. It defaults to 0 when unset.
            /// </summary>
            public int Player { get; set; }
        }

        public sealed class WrapperWrapperSpec
        {
            public string type { get; set; }
            /// <summary>
            /// Holds the Player-side snapshot. Root path: Reg.log.value.
            /// </summary>
            public ProxyInterpreterItem.Specification.AuthenticationManagerAuth value { get; set; }
        }

        public sealed class ProccesorStructPolicy
        {
            //金額
            public int amount { get; set; }
            /// <summary>
            /// payoff sits next to amount as its own int. Nothing here links the two by a formula.
            /// </summary>
            public int payoff { get; set; }
            public bool limited { get; set; }
        }

        public sealed class Reg
        {
            /// <summary>
            /// Root of the Player-side snapshot wrapper.
            /// </summary>
            public ProxyInterpreterItem.Specification.WrapperWrapperSpec log { get; set; }
        }
    }
    public sealed class HelperCodeInstance
    {
        public sealed class ModelWatcherState
        {
            /// <summary>
            /// The only lookup argument, a string key. Its allowed values are not limited here.
            /// </summary>
            public string key { get; set; }
        }

        public sealed class DicCodeInstance
        {
            public string id { get; set; }
            public string type { get; set; }
            /// <summary>
            /// Envelope whose args carries one key. Compare the ParamQueueConfig request below,
            /// which adds an int data field.
            /// </summary>
            public ProxyInterpreterItem.HelperCodeInstance.ModelWatcherState args { get; set; }
        }
    }

    public sealed class WorkerCodeInstance
    {
        public sealed class ExporterProxyMessage
        {
            /// <summary>
            /// Player value under bets. Separate from BAC_Player under codes.
            /// </summary>
            public int Player { get; set; }
        }

        public sealed class StubWatcherProperty
        {
            /// <summary>
            /// Named with a BAC_ prefix, apart from the plain Player bet fields. A payload that
            /// uses Player for this value leaves it 0 here.
            /// </summary>
            public int BAC_Player { get; set; }
        }

        public sealed class InfoStructPolicy
        {
            /// <summary>
            /// View size, int pixels, 0 when unset.
            /// </summary>
            public int width { get; set; }
            public int height { get; set; }
        }

        public sealed class Customer
        {
            /// <summary>
            /// Root of the Player bet-placement message. Root path: Customer.log.value.
            /// </summary>
            public ProxyInterpreterItem.WorkerCodeInstance.StructWrapperSpec log { get; set; }
        }

        public sealed class StructWrapperSpec
        {
            public string type { get; set; }
            /// <summary>
            /// Inside WorkerCodeInstance, the simple name Exception means this data class, not
            /// System.Exception. New code in this group that throws or catches must write
            /// global::System.Exception.
            /// </summary>
            public ProxyInterpreterItem.WorkerCodeInstance.Exception value { get; set; }
        }

        public sealed class Exception
        {
            /// <summary>
            /// Bet type string. It is kept as written and not checked against a fixed list.
            /// </summary>
            public string type { get; set; }
            /// <summary>
            /// Holds BAC_Player, apart from bets.Player below. Both must be set to fill both parts
            /// of the message.
            /// </summary>
            public ProxyInterpreterItem.WorkerCodeInstance.StubWatcherProperty codes { get; set; }
            /// <summary>
            /// Single int stake. It has no separate confirmed or payoff part, unlike the snapshot
            /// shapes.
            /// </summary>
            public int amount { get; set; }
            public string orientation { get; set; }
            public ProxyInterpreterItem.WorkerCodeInstance.InfoStructPolicy gameDimensions { get; set; }
            public string channel { get; set; }
            /// <summary>
            /// int balance, unlike the decimal balance in the snapshot shapes. Fractions are lost
            /// if a decimal value is cast in.
            /// </summary>
            public int balance { get; set; }
            public string currency { get; set; }
            /// <summary>
            /// This and tableMaxLimit are plain ints with no check between them. Nothing stops min
            /// from being greater than max.
            /// </summary>
            public int tableMinLimit { get; set; }
            public int tableMaxLimit { get; set; }
            //桌子編號
            public string tableId { get; set; }
            /// <summary>
            /// Player amount under bets. It can differ from amount above, since nothing ties them
            /// together.
            /// </summary>
            public ProxyInterpreterItem.WorkerCodeInstance.ExporterProxyMessage bets { get; set; }
            public string gameType { get; set; }
            public string gameId { get; set; }
            public string gameTime { get; set; }
            public string userAgent { get; set; }
        }
    }
    public sealed class ComparatorCodeInstance
    {
        public sealed class DatabaseOrderFilter
        {
            //莊、閒、和
            public int Player { get; set; }
            /// <summary>
            /// Keeps Tie next to Player. This is the only bets type with exactly that pair, so it
            /// needs no Banker.
            /// </summary>
            public int Tie { get; set; }
        }

        public sealed class ResolverListenerDispatcher
        {
            //金額
            public int amount { get; set; }
            /// <summary>
            /// Settlement payout for Tie, stored apart from amount.
            /// </summary>
            public int payoff { get; set; }
            /// <summary>
            /// false by default, so an unset Tie entry reads as not limited.
            /// </summary>
            public bool limited { get; set; }
        }

        public sealed class SerializerCodeInstance
        {
            /// <summary>
            /// Tie and Player settlements use two types with the same fields,
            /// ResolverListenerDispatcher and Mapper. Values must be copied field by field between
            /// them.
            /// </summary>
            public ProxyInterpreterItem.ComparatorCodeInstance.ResolverListenerDispatcher Tie { get; set; }
            public ProxyInterpreterItem.ComparatorCodeInstance.Mapper Player { get; set; }
        }

        public sealed class Creator
        {
            /// <summary>
            /// Inside ComparatorCodeInstance, the simple name System means this nested class, so
            /// System.X written here would not reach the framework namespace. This property
            /// therefore uses the full path, and new code in this group should write
            /// global::System.
            /// </summary>
            public ProxyInterpreterItem.ComparatorCodeInstance.System originalBet { get; set; }
            /// <summary>
            /// Holds the confirmed settlement for both sides. Each side may be null on its own.
            /// </summary>
            public ProxyInterpreterItem.ComparatorCodeInstance.SerializerCodeInstance confirmed { get; set; }
            // "desktop", "mobile"
            public string layout { get; set; }
            public string orientation { get; set; }
            /// <summary>
            /// View size through FieldProxyMessage, another int width/height pair.
            /// </summary>
            public ProxyInterpreterItem.ComparatorCodeInstance.FieldProxyMessage gameDimensions { get; set; }
            // 有三種 channel-wp、channel-mp、channel-ontable
            public string channel { get; set; }
            // 本金餘額
            public decimal balance { get; set; }
            //貨幣
            public string currency { get; set; }
            //桌貨幣小注
            public int tableMinLimit { get; set; }
            //桌貨幣大注
            public int tableMaxLimit { get; set; }
            //桌子編號
            public string tableId { get; set; }
            /// <summary>
            /// Player and Tie bet amounts, matching the two sides in originalBet.
            /// </summary>
            public ProxyInterpreterItem.ComparatorCodeInstance.DatabaseOrderFilter bets { get; set; }
            // "baccarat"
            public string gameType { get; set; }
            // 遊戲場號
            public string gameId { get; set; }
            // 當下網頁 "new Date().toString()"
            public string gameTime { get; set; }
            /// <summary>
            /// Stored as a raw string, like gameTime.
            /// </summary>
            public string userAgent { get; set; }
        }

        public sealed class FieldProxyMessage
        {
            //寬度
            public int width { get; set; }
            //高度
            public int height { get; set; }
        }

        public sealed class System
        {
            public int Player { get; set; }
            /// <summary>
            /// Tie amount as first placed. Pairs with confirmed.Tie.amount.
            /// </summary>
            public int Tie { get; set; }
        }

        //方法參數
        public sealed class IndexerCodeInstance
        {
            public string type { get; set; }
            /// <summary>
            /// Holds the Player and Tie snapshot. Root path: ParamManagerAuth.log.value.
            /// </summary>
            public ProxyInterpreterItem.ComparatorCodeInstance.Creator value { get; set; }
        }

        public sealed class Mapper
        {
            //金額
            public int amount { get; set; }
            public int payoff { get; set; }
            /// <summary>
            /// false by default, the same as a real "not limited".
            /// </summary>
            public bool limited { get; set; }
        }

        public sealed class ParamManagerAuth
        {
            /// <summary>
            /// Root of the Player and Tie snapshot wrapper.
            /// </summary>
            public ProxyInterpreterItem.ComparatorCodeInstance.IndexerCodeInstance log { get; set; }
        }
    }

    public sealed class TestInterpreterItem
    {
        public sealed class CodeInterpreterItem
        {
            // 桌號 (Table ID)
            public string tableId { get; set; }
        }

        public sealed class AttributeProxyMessage
        {
            public string id { get; set; }
            public string type { get; set; }
            /// <summary>
            /// Envelope whose args names just a tableId. The id/type strings say what to do with
            /// that table.
            /// </summary>
            public ProxyInterpreterItem.TestInterpreterItem.CodeInterpreterItem args { get; set; }
        }
    }
    public sealed class Service
    {
        public sealed class WriterManagerAuth
        {
            /// <summary>
            /// Banker amount under bets, apart from BAC_Banker under codes.
            /// </summary>
            public int Banker { get; set; }
        }

        public sealed class Process
        {
            /// <summary>
            /// Uses the BAC_ prefixed name, so a plain Banker key does not fill it. It defaults to
            /// 0.
            /// </summary>
            public int BAC_Banker { get; set; } // 莊家次數 (Banker Count)
        }

        public sealed class Record
        {
            public int width { get; set; }
            public int height { get; set; }
        }

        public sealed class Config
        {
            /// <summary>
            /// Root of the Banker bet-placement message. Same path as the Player and Tie versions:
            /// log, then value.
            /// </summary>
            public ProxyInterpreterItem.Service.OrderWatcherState log { get; set; }
        }

        public sealed class OrderWatcherState
        {
            public string type { get; set; }
            /// <summary>
            /// Holds the Banker bet payload.
            /// </summary>
            public ProxyInterpreterItem.Service.ConfigurationWatcherProperty value { get; set; }
        }

        public sealed class ConfigurationWatcherProperty
        {
            //下注類型
            public string type { get; set; }
            //路碼資訊
            public ProxyInterpreterItem.Service.Process codes { get; set; }
            //注碼
            public int amount { get; set; }
            public string orientation { get; set; }
            //遊戲畫面資訊
            public ProxyInterpreterItem.Service.Record gameDimensions { get; set; }
            // 有三種 channel-wp、channel-mp、channel-ontable
            public string channel { get; set; }
            //玩家本金
            public int balance { get; set; }
            //玩家幣別
            public string currency { get; set; }
            //桌貨幣小注
            public int tableMinLimit { get; set; }
            //桌貨幣大注
            public int tableMaxLimit { get; set; }
            //桌子編號
            public string tableId { get; set; }
            //下注資訊
            public ProxyInterpreterItem.Service.WriterManagerAuth bets { get; set; }
            // 假設 "baccarat"
            public string gameType { get; set; }
            // 遊戲場號
            public string gameId { get; set; }
            //當下網頁
            public string gameTime { get; set; }
            //User-Agent
            public string userAgent { get; set; }
        }
    }

    //儲存當前玩家 Proxy vars
    public sealed class Registry
    {
        public sealed class ProccesorManagerAuth
        {
            //金額
            public int amount { get; set; } //譬如說 1000
            /// <summary>
            /// Together with amount, this shows a payoff can be far above the stake, e.g. 951000
            /// against 1000 as the field comments give. Both stay within int, whose top is
            /// 2,147,483,647, so much larger figures would not fit.
            /// </summary>
            public int payoff { get; set; } //譬如說 951000
            public bool limited { get; set; }
        }

        public sealed class ImporterPrototypeFilter
        {
            //金額
            public int amount { get; set; }
            /// <summary>
            /// Tie payoff. It has the same int range limit as the Banker entry.
            /// </summary>
            public int payoff { get; set; }
            public bool limited { get; set; }
        }

        public sealed class Stub
        {
            public int Banker { get; set; }
            /// <summary>
            /// Keeps Banker and Tie together, the other two-side mix next to the Player and Tie
            /// snapshot.
            /// </summary>
            public int Tie { get; set; }
        }

        public sealed class ComposerProxyMessage
        {
            /// <summary>
            /// Banker and Tie amounts as first placed. confirmed holds the settlement for each.
            /// </summary>
            public ProxyInterpreterItem.Registry.ReponsePrototypeExporter originalBet { get; set; }
            /// <summary>
            /// Each side under confirmed may be null on its own, so check Tie and Banker one at a
            /// time.
            /// </summary>
            public ProxyInterpreterItem.Registry.Configuration confirmed { get; set; }
            // "desktop", "mobile"
            public string layout { get; set; }
            public string orientation { get; set; }
            /// <summary>
            /// View size through Rule, which has int width/height defaulting to 0.
            /// </summary>
            public ProxyInterpreterItem.Registry.Rule gameDimensions { get; set; }
            // 有三種 channel-wp、channel-mp、channel-ontable
            public string channel { get; set; }
            // 本金餘額
            public decimal balance { get; set; }
            //貨幣
            public string currency { get; set; }
            //桌貨幣小注
            public int tableMinLimit { get; set; }
            //桌貨幣大注
            public int tableMaxLimit { get; set; }
            //桌子編號
            public string tableId { get; set; }
            /// <summary>
            /// Banker and Tie bet amounts. They mirror originalBet's pair of sides.
            /// </summary>
            public ProxyInterpreterItem.Registry.Stub bets { get; set; }
            public string gameType { get; set; }
            public string gameId { get; set; }
            public string gameTime { get; set; }
            /// <summary>
            /// Raw string, stored and not parsed.
            /// </summary>
            public string userAgent { get; set; }
        }

        public sealed class Configuration
        {
            public ProxyInterpreterItem.Registry.ImporterPrototypeFilter Tie { get; set; }
            /// <summary>
            /// Banker settlement, read the same way as the Tie entry above.
            /// </summary>
            public ProxyInterpreterItem.Registry.ProccesorManagerAuth Banker { get; set; }
        }

        public sealed class StubWrapperBridge
        {
            public string type { get; set; }
            /// <summary>
            /// Holds the Banker and Tie snapshot. Root path: Printer.log.value.
            /// </summary>
            public ProxyInterpreterItem.Registry.ComposerProxyMessage value { get; set; }
        }

        public sealed class Rule
        {
            //寬度
            public int width { get; set; }
            //高度
            public int height { get; set; }
        }

        public sealed class ReponsePrototypeExporter
        {
            public int Banker { get; set; }
            /// <summary>
            /// Tie amount as first placed. It defaults to 0.
            /// </summary>
            public int Tie { get; set; }
        }

        public sealed class Printer
        {
            /// <summary>
            /// Root of the Banker and Tie snapshot wrapper.
            /// </summary>
            public ProxyInterpreterItem.Registry.StubWrapperBridge log { get; set; }
        }
    }
    public sealed class ParamQueueConfig
    {
        public sealed class InstancePrototypeFilter
        {
            //練習 NG
            public string key { get; set; }
            // 練習用0 會員用2
            public int data { get; set; }
        }

        // 尋找變數 
        public sealed class Predicate
        {
            // 1
            public string id { get; set; }
            //練習用"realClientVars" 會員用"clientVars"
            public string type { get; set; }
            /// <summary>
            /// Pairs with type: the field comments give 0 with realClientVars for practice and 2
            /// with clientVars for members. The two must be set together to make a matching
            /// request.
            /// </summary>
            public ProxyInterpreterItem.ParamQueueConfig.InstancePrototypeFilter args { get; set; }
        }
    }

    public sealed class Class
    {
        public sealed class Object
        {
            /// <summary>
            /// Tie amount under bets, apart from BAC_Tie under codes.
            /// </summary>
            public int Tie { get; set; }
        }

        public sealed class InfoManagerAuth
        {
            /// <summary>
            /// BAC_ prefixed Tie field. A payload with a plain Tie key leaves it 0.
            /// </summary>
            public int BAC_Tie { get; set; }
        }

        public sealed class ConfigurationWrapperBridge
        {
            public int width { get; set; }
            public int height { get; set; }
        }

        public sealed class TestOrderService
        {
            /// <summary>
            /// Root of the Tie bet-placement message. The wrapper path is the same as the Banker
            /// and Player versions.
            /// </summary>
            public ProxyInterpreterItem.Class.AdvisorListenerDispatcher log { get; set; }
        }

        public sealed class AdvisorListenerDispatcher
        {
            public string type { get; set; }
            /// <summary>
            /// Holds the Tie bet payload.
            /// </summary>
            public ProxyInterpreterItem.Class.TemplateQueueConfig value { get; set; }
        }

        public sealed class TemplateQueueConfig
        {
            /// <summary>
            /// Bet type string. It is not checked against the side held in codes or bets.
            /// </summary>
            public string type { get; set; }
            public ProxyInterpreterItem.Class.InfoManagerAuth codes { get; set; }
            public int amount { get; set; }
            public string orientation { get; set; }
            public ProxyInterpreterItem.Class.ConfigurationWrapperBridge gameDimensions { get; set; }
            public string channel { get; set; }
            /// <summary>
            /// int balance, like the other bet-placement shapes.
            /// </summary>
            public int balance { get; set; }
            public string currency { get; set; }
            /// <summary>
            /// Limits are plain ints with no check that min is at most max.
            /// </summary>
            public int tableMinLimit { get; set; }
            public int tableMaxLimit { get; set; }
            //桌子編號
            public string tableId { get; set; }
            /// <summary>
            /// Tie amount. It can differ from amount above, since nothing ties them together.
            /// </summary>
            public ProxyInterpreterItem.Class.Object bets { get; set; }
            // 假設 "baccarat"
            public string gameType { get; set; }
            // 遊戲場號
            public string gameId { get; set; }
            // 當下網頁
            public string gameTime { get; set; }
            //User-Agent
            public string userAgent { get; set; }
        }
    }

    public sealed class CreatorWrapperBridge
    {
        public sealed class RegProxyMessage
        {
            public string type { get; set; }
            /// <summary>
            /// Holds a single chip action: amount, place, channel and orientation.
            /// </summary>
            public ProxyInterpreterItem.CreatorWrapperBridge.Message value { get; set; }
        }

        public sealed class Error
        {
            /// <summary>
            /// Root of this chip-action message.
            /// </summary>
            public ProxyInterpreterItem.CreatorWrapperBridge.RegProxyMessage log { get; set; }
        }

        public sealed class Message
        {
            //金額
            public int value { get; set; }
            /// <summary>
            /// Place for the chip, kept as a string. Its allowed values are not limited here.
            /// </summary>
            public string place { get; set; }
            public string channel { get; set; }
            /// <summary>
            /// Free text. No value list is given for orientation here.
            /// </summary>
            public string orientation { get; set; }
        }
    }

    public sealed class Annotation
    {
        public sealed class BroadcasterParserException
        {
            /// <summary>
            /// The only argument, the table to act on.
            /// </summary>
            public string tableId { get; set; }
        }

        public sealed class EventQueueConfig
        {
            // 1
            public string id { get; set; }
            //"switchTable", "exitTable"
            public string type { get; set; }
            /// <summary>
            /// Carries the tableId that the switchTable or exitTable command applies to.
            /// </summary>
            public ProxyInterpreterItem.Annotation.BroadcasterParserException args { get; set; }
        }
    }

    public sealed class ProcessWatcherProperty
    {
        /// <summary>
        /// Has no properties. Bets data sent under this shape is read into nothing.
        /// </summary>
        public sealed class TemplateManagerAuth
        {
        }

        public sealed class ExpressionListenerDispatcher
        {
            //寬
            public int width { get; set; }
            //高
            public int height { get; set; }
        }

        public sealed class FacadeModelSerializer
        {
            public string type { get; set; }
            /// <summary>
            /// Holds the table-state payload in Database.
            /// </summary>
            public ProxyInterpreterItem.ProcessWatcherProperty.Database value { get; set; }
        }

        public sealed class Database
        {
            public string currency { get; set; }
            public int balance { get; set; }
            /// <summary>
            /// Kept as a string next to balance, so an update can be matched to the message that
            /// caused it.
            /// </summary>
            public string updateBalanceMessageId { get; set; }
            public string orientation { get; set; }
            public ProxyInterpreterItem.ProcessWatcherProperty.ExpressionListenerDispatcher gameDimensions { get; set; }
            // 有三種 channel-wp、channel-mp、channel-ontable
            public string channel { get; set; }
            //桌貨幣小注
            public int tableMinLimit { get; set; }
            //桌貨幣大注
            public int tableMaxLimit { get; set; }
            //桌子編號
            public string tableId { get; set; }
            /// <summary>
            /// Typed with the empty TemplateManagerAuth, so any bet amounts in this message are not
            /// kept.
            /// </summary>
            public ProxyInterpreterItem.ProcessWatcherProperty.TemplateManagerAuth bets { get; set; }
            //"baccarat"
            public string gameType { get; set; }
            //遊戲場號
            public string gameId { get; set; }
            //當下網頁
            public string gameTime { get; set; }
            //User-Agent
            public string userAgent { get; set; }
        }

        public sealed class RuleWrapperBridge
        {
            /// <summary>
            /// Root of the table-state message wrapper.
            /// </summary>
            public ProxyInterpreterItem.ProcessWatcherProperty.FacadeModelSerializer log { get; set; }
        }
    }
    public sealed class ObserverCodeInstance
    {
        public sealed class ContainerPrototypeExporter
        {
            public string type { get; set; }
            /// <summary>
            /// Holds the chip-stack payload.
            /// </summary>
            public ProxyInterpreterItem.ObserverCodeInstance.DispatcherPrototypeFilter value { get; set; }
        }

        public sealed class EventManagerAuth
        {
            /// <summary>
            /// Root of the chip-stack message wrapper.
            /// </summary>
            public ProxyInterpreterItem.ObserverCodeInstance.ContainerPrototypeExporter log { get; set; }
        }

        public sealed class DispatcherPrototypeFilter
        {
            /// <summary>
            /// A list of ints that is null unless set. An empty list and a missing list are
            /// different states, so check for null before counting.
            /// </summary>
            public List<int> originalChipStack { get; set; }
            /// <summary>
            /// Kept apart from originalChipStack. Nothing here makes the two lists match in length
            /// or content.
            /// </summary>
            public List<int> hiddenChips { get; set; }
            public string channel { get; set; }
            public string orientation { get; set; }
        }
    }
}
