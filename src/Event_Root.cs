/*
 * Plays the scripted pair-shogi conversation shown before or after a game, then hands control to
 * the game screen or back to pair settings. OnInitWindow rewinds the script and picks the before
 * or after table. OnShowWindow runs the first step, and each touch, A key or NEXT command runs
 * ProcCommand again, which reads lines through ReadCommand until it meets a character line
 * numbered beyond the current step. Character lines set the two portraits through SetCharacter,
 * and paired talk lines are typed out one character at a time by a coroutine that a click can
 * complete early. Reaching the NEXT[GAME] line, or skipping, runs MyDestroy, which locks input,
 * hides the panel and starts the game or returns to pair settings.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Instance is set in Awake, so other screens reach the single scene object through it. Key
/// handling comes from KeyEventHandler: Update polls it and OnKeyPress acts on it.
/// </summary>
public class Event_Root : KeyEventHandler {

    // 会話
    public String[,] m_szEvent2Cmd = new String[,] { 
        // キャラ 1
        {
                // 00
                "/*00:AC[BKOUT],[----],BK[],BGM[STOP]*/"
                ,"/*00:AC[BKIN],[----],BK[],BGM[]*/"
                ,"/*01:AC[]:[1,1],[COMN_chr08_act6],[0,350]:[0,1],[COMN_chr02_act1],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][おめでとう！##いい指し回しでしたね。]"
                ,"[道場の少年][]"
                ,"/*02:AC[]:[1,0],[COMN_chr08_act6],[0,350]:[0,0],[COMN_chr02_act1],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][]"
                ,"[道場の少年][へぇ、やるじゃん。##まぐれにしても運が良かったね。]"
                ,"/*03:AC[]:[1,0],[COMN_chr08_act4],[0,350]:[0,0],[COMN_chr02_act1],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][またそんなこと言って。##しっかり実力を発揮したんですよ。]"
                ,"[道場の少年][]"
                ,"/*04:AC[]:[1,0],[COMN_chr08_act4],[0,350]:[0,2],[COMN_chr02_act1],[0,-350]:BK[]:BGM[]*/"
                ,"/*04:AC[]:[1,0],[COMN_chr08_act4],[0,350]:[0,1],[COMN_chr01_act6],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][]"
                ,"[売店の店員][おめでとうございますー。##勝利の記念にグッズはいかがですか？]"
                ,"/*05:AC[]:[1,0],[COMN_chr08_act3],[0,350]:[0,0],[COMN_chr01_act6],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][わたしたち、次の対局をしたいんだけど…]"
                ,"[売店の店員][]"
                ,"/*06:AC[]:[1,0],[COMN_chr08_act3],[0,350]:[0,0],[COMN_chr01_act2],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][]"
                ,"[売店の店員][とっても珍しい直筆扇子があるんですよ。##香川先生もいかがですか？]"
                ,"/*07:AC[]:[1,0],[COMN_chr08_act6],[0,350]:[0,0],[COMN_chr01_act2],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][そうなんですね！##どんな扇子なんですか？]"
                ,"[売店の店員][]"
                ,"/*08:AC[]:[1,0],[COMN_chr08_act6],[0,350]:[0,0],[COMN_chr01_act3],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][]"
                ,"[売店の店員][確か、「番長」って揮毫されていて。]"
                ,"/*09:AC[]:[1,0],[COMN_chr08_act7],[0,350]:[0,0],[COMN_chr01_act3],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][…遠慮しておきます…]"
                ,"[売店の店員][]"
                ,"/*10:AC[]:[1,2],[COMN_chr08_act7],[0,350]:[0,2],[COMN_chr01_act3],[0,-350]:BK[]:BGM[]*/"
                ,"/*NEXT[GAME]*/"
                , "", "", "", "", "", "", "", "", "", ""
                , "", "", "", "", "", "", "", "", "", ""
                , "", "", "", "", "", "", "", ""
        }
        // キャラ 2
        ,{
                "/*00:AC[BKOUT],[----],BK[],BGM[STOP]*/"
                ,"/*00:AC[BKIN],[----],BK[],BGM[]*/"
                ,"/*01:AC[]:[1,1],[COMN_chr08_act3],[0,350]:[0,1],[COMN_chr02_act7],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][]"
                ,"[道場の少年][そんな…。##まさかまた負けるなんて…。]"
                ,"/*02:AC[]:[1,0],[COMN_chr08_act3],[0,350]:[0,2],[COMN_chr02_act7],[0,-350]:BK[]:BGM[]*/"
                ,"/*02:AC[]:[1,0],[COMN_chr08_act3],[0,350]:[0,1],[COMN_chr03_act5],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][]"
                ,"[将棋アイドル][うわ～ん！##悔しいです～！？]"
                ,"/*03:AC[]:[1,0],[COMN_chr08_act6],[0,350]:[0,0],[COMN_chr03_act5],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][落ち着いて指せましたね。##調子出てきたんじゃないですか？]"
                ,"[将棋アイドル][]"
                ,"/*04:AC[]:[1,0],[COMN_chr08_act6],[0,350]:[0,2],[COMN_chr03_act5],[0,-350]:BK[]:BGM[]*/"
                ,"/*04:AC[]:[1,0],[COMN_chr08_act6],[0,350]:[0,1],[COMN_chr02_act4],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][]"
                ,"[道場の少年][今日は厄日だ…。##もう帰んなきゃ。]"
                ,"/*05:AC[]:[1,0],[COMN_chr08_act8],[0,350]:[0,0],[COMN_chr02_act4],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][きみも元気だしてね。##筋はいいからきっと強くなるよ。##プロだって目指せるかも。]"
                ,"[道場の少年][]"
                ,"/*06:AC[]:[1,0],[COMN_chr08_act8],[0,350]:[0,0],[COMN_chr02_act2],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][]"
                ,"[道場の少年][ちぇっ。言われなくたって！##いつかタイトルだって獲ってやるんだ！]"
                ,"/*07:AC[]:[1,0],[COMN_chr08_act1],[0,350]:[0,0],[COMN_chr02_act2],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][その意気ね！##まずはアマチュアのタイトルを二連覇して##中学三年生でプロ入りして。]"
                ,"[道場の少年][]"
                ,"/*08:AC[]:[1,0],[COMN_chr08_act1],[0,350]:[0,0],[COMN_chr02_act8],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][]"
                ,"[道場の少年][…なんだか具体的だね？]"
                ,"/*09:AC[]:[1,0],[COMN_chr08_act6],[0,350]:[0,0],[COMN_chr02_act8],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][お互いがんばりましょうね！]"
                ,"[道場の少年][]"
                ,"/*10:AC[]:[1,2],[COMN_chr08_act6],[0,350]:[0,2],[COMN_chr02_act8],[0,-350]:BK[]:BGM[]*/"
                ,"/*NEXT[GAME]*/"
                , "", "", "", "", "", "", "", "", "", ""
                , "", "", "", "", "", "", "", "", "", ""
                , "", "", "", "", "", "", ""
        }
        // キャラ 3
        ,{
                "/*00:AC[BKOUT],[----],BK[],BGM[STOP]*/"
                ,"/*00:AC[BKIN],[----],BK[],BGM[]*/"
                ,"/*01:AC[]:[1,1],[COMN_chr08_act6],[0,350]:[0,1],[COMN_chr04_act7],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][]"
                ,"[ラノベ作家][ぎゃああ。##これはお見事。##参りました。]"
                ,"/*02:AC[]:[1,0],[COMN_chr08_act6],[0,350]:[0,0],[COMN_chr04_act7],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][今回もうまく指せましたね！]"
                ,"[ラノベ作家][]"
                ,"/*03:AC[]:[1,0],[COMN_chr08_act6],[0,350]:[0,2],[COMN_chr04_act7],[0,-350]:BK[]:BGM[]*/"
                ,"/*03:AC[]:[1,0],[COMN_chr08_act6],[0,350]:[0,1],[COMN_chr03_act7],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][]"
                ,"[将棋アイドル][また負けちゃいました～##初段への道は遠いなぁ…。]"
                ,"/*04:AC[]:[1,2],[COMN_chr08_act6],[0,350]:[0,0],[COMN_chr03_act7],[0,-350]:BK[]:BGM[]*/"
                ,"/*04:AC[]:[1,1],[COMN_chr04_act6],[0,350]:[0,0],[COMN_chr03_act7],[0,-350]:BK[]:BGM[]*/"
                ,"[ラノベ作家][いえいえっ可憐な指し回しでしたとも。##ご一緒できて僥倖でした！]"
                ,"[将棋アイドル][]"
                ,"/*05:AC[]:[1,0],[COMN_chr04_act6],[0,350]:[0,0],[COMN_chr03_act6],[0,-350]:BK[]:BGM[]*/"
                ,"[ラノベ作家][]"
                ,"[将棋アイドル][えへへ。##照れちゃいます。##また小説読もうかなぁ。]"
                ,"/*06:AC[]:[1,2],[COMN_chr04_act6],[0,350]:[0,0],[COMN_chr03_act6],[0,-350]:BK[]:BGM[]*/"
                ,"/*06:AC[]:[1,1],[COMN_chr08_act4],[0,350]:[0,0],[COMN_chr03_act6],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][（なんか仲良さそうだな……）]"
                ,"[将棋アイドル][]"
                ,"/*07:AC[]:[1,0],[COMN_chr08_act4],[0,350]:[0,0],[COMN_chr03_act2],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][]"
                ,"[将棋アイドル][さ、帰ってレッスンしなきゃ。##歌とダンスと詰将棋！]"
                ,"/*08:AC[]:[1,0],[COMN_chr08_act6],[0,350]:[0,0],[COMN_chr03_act6],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][がんばって！##応援していますね。]"
                ,"[将棋アイドル][]"
                ,"/*09:AC[]:[1,2],[COMN_chr08_act6],[0,350]:[0,2],[COMN_chr03_act6],[0,-350]:BK[]:BGM[]*/"
                ,"/*NEXT[GAME]*/"
                , "", "", "", "", "", "", "", "", "", ""
                , "", "", "", "", "", "", "", "", "", ""
                , "", "", "", "", "", "", "", "", ""
        }
        // キャラ 4
        ,{
                "/*00:AC[BKOUT],[----],BK[],BGM[STOP]*/"
                ,"/*00:AC[BKIN],[----],BK[],BGM[]*/"
                ,"/*01:AC[]:[1,1],[COMN_chr08_act3],[0,350]:[0,1],[COMN_chr05_act7],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][]"
                ,"[将棋実況者][残念、負けちゃいました～～。]"
                ,"/*02:AC[]:[1,0],[COMN_chr08_act3],[0,350]:[0,2],[COMN_chr05_act7],[0,-350]:BK[]:BGM[]*/"
                ,"/*02:AC[]:[1,0],[COMN_chr08_act3],[0,350]:[0,1],[COMN_chr04_act5],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][]"
                ,"[ラノベ作家][いや参った。##まさかこれほどとは。]"
                ,"/*03:AC[]:[1,0],[COMN_chr08_act2],[0,350]:[0,0],[COMN_chr04_act5],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][お疲れさまでした。##おふたりとも、お強かったですよ。]"
                ,"[ラノベ作家][]"
                ,"/*04:AC[]:[1,0],[COMN_chr08_act2],[0,350]:[0,0],[COMN_chr04_act2],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][]"
                ,"[ラノベ作家][熱い戦いをありがとう。##創作意欲がわいてきたよ！]"
                ,"/*05:AC[]:[1,0],[COMN_chr08_act6],[0,350]:[0,0],[COMN_chr04_act2],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][それはよかったです！##作品、たのしみにしていますね。]"
                ,"[ラノベ作家][]"
                ,"/*06:AC[]:[1,0],[COMN_chr08_act6],[0,350]:[0,2],[COMN_chr04_act2],[0,-350]:BK[]:BGM[]*/"
                ,"/*06:AC[]:[1,0],[COMN_chr08_act6],[0,350]:[0,1],[COMN_chr05_act2],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][]"
                ,"[将棋実況者][今回は、配信はじまって以来の##強敵だったかもしれませんね。##さぁ、リベンジの機会はあるのでしょうか？]"
                ,"/*07:AC[]:[1,0],[COMN_chr08_act4],[0,350]:[0,0],[COMN_chr05_act2],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][まだ実況してるの…？]"
                ,"[将棋実況者][]"
                ,"/*08:AC[]:[1,0],[COMN_chr08_act4],[0,350]:[0,0],[COMN_chr05_act6],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][]"
                ,"[将棋実況者][次の動画で、またお会いしましょう！]"
                ,"/*09:AC[]:[1,2],[COMN_chr08_act4],[0,350]:[0,2],[COMN_chr05_act6],[0,-350]:BK[]:BGM[]*/"
                ,"/*NEXT[GAME]*/"
                , "", "", "", "", "", "", "", "", "", ""
                , "", "", "", "", "", "", "", "", "", ""
                , "", "", "", "", "", "", "", "", "", ""
        }

        // キャラ 5
        ,{
                "/*00:AC[BKOUT],[----],BK[],BGM[STOP]*/"
                ,"/*00:AC[BKIN],[----],BK[],BGM[]*/"
                ,"/*01:AC[]:[1,1],[COMN_chr08_act3],[0,350]:[0,1],[COMN_chr06_act7],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][]"
                ,"[アナスタシア][ウワーーーン！##負けた～～～]"
                ,"/*02:AC[]:[1,0],[COMN_chr08_act3],[0,350]:[0,2],[COMN_chr06_act7],[0,-350]:BK[]:BGM[]*/"
                ,"/*02:AC[]:[1,0],[COMN_chr08_act3],[0,350]:[0,1],[COMN_chr05_act5],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][]"
                ,"[将棋実況者][いやー。##まさかアナスタシアちゃんと組んでも##勝てないなんて、思いもしませんでした。]"
                ,"/*03:AC[]:[1,0],[COMN_chr08_act2],[0,350]:[0,0],[COMN_chr05_act5],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][お疲れさまでした。##白熱の対局でしたね。]"
                ,"[将棋実況者][]"
                ,"/*04:AC[]:[1,0],[COMN_chr08_act2],[0,350]:[0,0],[COMN_chr05_act3],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][]"
                ,"[将棋実況者][それでは、##香川先生にもお話を聞いてみましょう。]"
                ,"/*05:AC[]:[1,0],[COMN_chr08_act2],[0,350]:[0,0],[COMN_chr05_act3],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][]"
                ,"[将棋実況者][今回の勝因は##どういったところだったでしょうか？]"
                ,"/*06:AC[]:[1,0],[COMN_chr08_act3],[0,350]:[0,0],[COMN_chr05_act3],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][えっ？　そうですね…##息の合ったふたりのコンビネーションが##良かったんじゃないでしょうか。]"
                ,"[将棋実況者][]"
                ,"/*07:AC[]:[1,0],[COMN_chr08_act3],[0,350]:[0,0],[COMN_chr05_act2],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][]"
                ,"[将棋実況者][次戦にむけて、意気込みをお願いします。]"
                ,"/*08:AC[]:[1,0],[COMN_chr08_act8],[0,350]:[0,0],[COMN_chr05_act2],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][えっと…次も、ふたりでちからを##合わせてがんばります。]"
                ,"[将棋実況者][]"
                ,"/*09:AC[]:[1,0],[COMN_chr08_act8],[0,350]:[0,0],[COMN_chr05_act6],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][]"
                ,"[将棋実況者][いい対局を期待していますね。##それではここまでご視聴いただき、##ありがとうございました！]"
                ,"/*10:AC[]:[1,0],[COMN_chr08_act8],[0,350]:[0,0],[COMN_chr05_act6],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][]"
                ,"[将棋実況者][よろしければチャンネル登録、##高評価もお願いします。]"
                ,"/*11:AC[]:[1,0],[COMN_chr08_act1],[0,350]:[0,0],[COMN_chr05_act6],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][どこかで聞いたようなフレーズですね。##わたしもチャンネル登録してみようかな。]"
                ,"[将棋実況者][]"
                ,"/*12:AC[]:[1,2],[COMN_chr08_act1],[0,350]:[0,2],[COMN_chr05_act6],[0,-350]:BK[]:BGM[]*/"
                ,"/*NEXT[GAME]*/"
                , "", "", "", "", "", "", "", "", "", ""
                , "", "", "", "", "", "", "", "", "", ""
                , "", ""
        }

        // キャラ 6
        ,{
                "/*00:AC[BKOUT],[----],BK[],BGM[STOP]*/"
                ,"/*00:AC[BKIN],[----],BK[],BGM[]*/"
                ,"/*01:AC[]:[1,1],[COMN_chr08_act8],[0,350]:[0,1],[COMN_chr07_act8],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][]"
                ,"[早乙女 香][ま、…けた。]"
                ,"/*02:AC[]:[1,0],[COMN_chr08_act8],[0,350]:[0,2],[COMN_chr07_act8],[0,-350]:BK[]:BGM[]*/"
                ,"/*02:AC[]:[1,0],[COMN_chr08_act8],[0,350]:[0,1],[COMN_chr06_act6],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][]"
                ,"[アナスタシア][あーーー、ダメだった。##でもスゴイ将棋だったね。##ハラショー！]"
                ,"/*03:AC[]:[1,0],[COMN_chr08_act8],[0,350]:[0,0],[COMN_chr06_act6],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][いい勝負でしたね。##おふたりとも、さすがの指し回しでした。]"
                ,"[アナスタシア][]"
                ,"/*04:AC[]:[1,0],[COMN_chr08_act8],[0,350]:[0,2],[COMN_chr06_act6],[0,-350]:BK[]:BGM[]*/"
                ,"/*04:AC[]:[1,0],[COMN_chr08_act8],[0,350]:[0,1],[COMN_chr07_act4],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][]"
                ,"[早乙女 香][こんなところで負けてちゃ、##あの人に追いつけない…。]"
                ,"/*05:AC[]:[1,2],[COMN_chr08_act8],[0,350]:[0,0],[COMN_chr07_act4],[0,-350]:BK[]:BGM[]*/"
                ,"/*05:AC[]:[1,1],[COMN_chr06_act1],[0,350]:[0,0],[COMN_chr07_act4],[0,-350]:BK[]:BGM[]*/"
                ,"[アナスタシア][くやしいー。##でも、サオトメや、みんなと##しょうぎで遊べてたのしかった。]"
                ,"[早乙女 香][]"
                ,"/*06:AC[]:[1,0],[COMN_chr06_act1],[0,350]:[0,0],[COMN_chr07_act4],[0,-350]:BK[]:BGM[]*/"
                ,"[アナスタシア][スパスィーバ！ ありがとね。]"
                ,"[早乙女 香][]"
                ,"/*07:AC[]:[1,0],[COMN_chr06_act1],[0,350]:[0,0],[COMN_chr07_act6],[0,-350]:BK[]:BGM[]*/"
                ,"[アナスタシア][]"
                ,"[早乙女 香][……ううん、こちらこそありがとう。##そうだね。##強くなって、もっともっと楽しみたいな。]"
                ,"/*08:AC[]:[1,2],[COMN_chr06_act1],[0,350]:[0,1],[COMN_chr07_act6],[0,-350]:BK[]:BGM[]*/"
                ,"/*08:AC[]:[1,1],[COMN_chr08_act6],[0,350]:[],[],[]:BK[]:BGM[]*/"
                ,"[香川愛生][ペア将棋はこれでおしまいです。##これからも将棋を楽しんでいきましょうね。##ありがとうございました！]"
                ,"[][]"
                ,"/*09:AC[]:[1,2],[COMN_chr08_act6],[0,350]:[],[],[]:BK[]:BGM[]*/"
                ,"/*NEXT[GAME]*/"
                , "", "", "", "", "", "", "", "", "", ""
                , "", "", "", "", "", "", "", "", "", ""
                , "", "", "", "", "", "", "", ""
        }
    };


    public String[,] m_szEventCmd = new String[,] { 
        // キャラ 1
        {
                // 00
                "/*00:AC[BKOUT],[----],BK[],BGM[STOP]*/"
                ,"/*00:AC[BKIN],[----],BK[],BGM[]*/"
                ,"/*01:AC[]:[1,1],[COMN_chr08_act6],[0,350]:[],[],[]:BK[]:BGM[]*/"
                ,"[香川愛生][はじめまして。道場へようこそ！##ここではお客様同士で対局ができるんです##よ。]"
                ,"[][]"
                ,"/*02:AC[]:[1,0],[COMN_chr08_act2],[0,350]:[],[],[]:BK[]:BGM[]*/"
                ,"[香川愛生][早速対局してみましょうか。]"
                ,"[][]"
                ,"/*03:AC[]:[1,0],[COMN_chr08_act2],[0,350]:[0,1],[COMN_chr01_act3],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][]"
                ,"[売店の店員][いらっしゃいませー。##グッズはいかがですか？]"
                ,"/*04:AC[]:[1,0],[COMN_chr08_act3],[0,350]:[0,0],[COMN_chr01_act3],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][あ、売店の店員さん。##まずは対局をしようかと。]"
                ,"[売店の店員][]"
                ,"/*05:AC[]:[1,0],[COMN_chr08_act3],[0,350]:[0,2],[COMN_chr01_act3],[0,-350]:BK[]:BGM[]*/"
                ,"/*05:AC[]:[1,0],[COMN_chr08_act3],[0,350]:[0,1],[COMN_chr02_act1],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][]"
                ,"[道場の少年][ねえ、あんた、初めてなの？]"
                ,"/*06:AC[]:[1,0],[COMN_chr08_act4],[0,350]:[0,0],[COMN_chr02_act1],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][こら。ちゃんと挨拶しましょうね。##あら？　あなた、どこかで見たような…]"
                ,"[道場の少年][]"
                ,"/*07:AC[]:[1,0],[COMN_chr08_act4],[0,350]:[0,0],[COMN_chr02_act8],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][]"
                ,"[道場の少年][よく言われるんだよね。##だれかの子供の頃に似てるらしいね。]"
                ,"/*08:AC[]:[1,0],[COMN_chr08_act4],[0,350]:[0,2],[COMN_chr02_act8],[0,-350]:BK[]:BGM[]*/"
                ,"/*08:AC[]:[1,0],[COMN_chr08_act4],[0,350]:[0,1],[COMN_chr01_act2],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][]"
                ,"[売店の店員][折角ですから、##グッズも見ていってくださいね。]"
                ,"/*09:AC[]:[1,0],[COMN_chr08_act4],[0,350]:[0,2],[COMN_chr01_act2],[0,-350]:BK[]:BGM[]*/"
                ,"/*09:AC[]:[1,0],[COMN_chr08_act4],[0,350]:[0,1],[COMN_chr02_act6],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][]"
                ,"[道場の少年][そうそう。##初心者はグッズでも買ってれば？]"
                ,"/*10:AC[]:[1,0],[COMN_chr08_act4],[0,350]:[0,0],[COMN_chr02_act6],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][もう。##ちゃんと対局できますから。]"
                ,"[道場の少年][]"
                ,"/*11:AC[]:[1,0],[COMN_chr08_act4],[0,350]:[0,0],[COMN_chr02_act2],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][]"
                ,"[道場の少年][どうだか。##ひとりで大丈夫？]"
                ,"/*12:AC[]:[1,0],[COMN_chr08_act8],[0,350]:[0,0],[COMN_chr02_act2],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][確かにちょっと心配ですね…。##では、ペア将棋はどうですか？]"
                ,"[道場の少年][]"
                ,"/*13:AC[]:[1,0],[COMN_chr08_act8],[0,350]:[0,0],[COMN_chr02_act1],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][]"
                ,"[道場の少年][いいね。##ちょうど４人だし。##望むところだ！]"
                ,"/*14:AC[]:[1,0],[COMN_chr08_act8],[0,350]:[0,2],[COMN_chr02_act1],[0,-350]:BK[]:BGM[]*/"
                ,"/*14:AC[]:[1,0],[COMN_chr08_act8],[0,350]:[0,1],[COMN_chr01_act1],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][]"
                ,"[売店の店員][負けたら、##グッズを買っていってくださいね]"
                ,"/*15:AC[]:[1,2],[COMN_chr08_act8],[0,350]:[0,2],[COMN_chr01_act1],[0,-350]:BK[]:BGM[]*/"
                ,"/*NEXT[GAME]*/"
                , "", "", "", "", "", "", "", "", "", ""
        }
        // キャラ 2
        ,{
                "/*00:AC[BKOUT],[----],BK[],BGM[STOP]*/"
                ,"/*00:AC[BKIN],[----],BK[],BGM[]*/"
                ,"/*01:AC[]:[1,1],[COMN_chr08_act3],[0,350]:[0,1],[COMN_chr02_act2],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][]"
                ,"[道場の少年][さっきはたまたま勝てたみたいだけど。##次はそうはいかないよ！##もっと強い人がいるんだ。]"
                ,"/*02:AC[]:[1,0],[COMN_chr08_act3],[0,350]:[0,0],[COMN_chr02_act2],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][誰かしら？]"
                ,"[道場の少年][]"
                ,"/*03:AC[]:[1,0],[COMN_chr08_act3],[0,350]:[0,2],[COMN_chr02_act2],[0,-350]:BK[]:BGM[]*/"
                ,"/*03:AC[]:[1,0],[COMN_chr08_act3],[0,350]:[0,1],[COMN_chr03_act6],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][]"
                ,"[将棋アイドル][初めまして！　あなたのハートに頭金☆##将棋アイドルです！]"
                ,"/*04:AC[]:[1,0],[COMN_chr08_act8],[0,350]:[0,0],[COMN_chr03_act6],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][えっ…。##将棋の…アイドルなんですか？]"
                ,"[将棋アイドル][]"
                ,"/*05:AC[]:[1,0],[COMN_chr08_act8],[0,350]:[0,0],[COMN_chr03_act3],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][]"
                ,"[将棋アイドル][アイドル活動をしながら##将棋の普及にも取り組んでいるんです！##歌って踊れる将棋アイドルです☆]"
                ,"/*06:AC[]:[1,0],[COMN_chr08_act3],[0,350]:[0,0],[COMN_chr03_act3],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][道場に通ってるの？]"
                ,"[将棋アイドル][]"
                ,"/*07:AC[]:[1,0],[COMN_chr08_act3],[0,350]:[0,0],[COMN_chr03_act2],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][]"
                ,"[将棋アイドル][はい！##初段を目指して頑張ってます☆]"
                ,"/*08:AC[]:[1,0],[COMN_chr08_act3],[0,350]:[0,2],[COMN_chr03_act2],[0,-350]:BK[]:BGM[]*/"
                ,"/*08:AC[]:[1,0],[COMN_chr08_act3],[0,350]:[0,1],[COMN_chr02_act1],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][]"
                ,"[道場の少年][ね？　今度はそう簡単にはいかないから。]"
                ,"/*09:AC[]:[1,0],[COMN_chr08_act2],[0,350]:[0,0],[COMN_chr02_act1],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][そのようね。##気を引き締めてがんばりましょう！]"
                ,"[道場の少年][]"
                ,"/*10:AC[]:[1,2],[COMN_chr08_act2],[0,350]:[0,2],[COMN_chr02_act1],[0,-350]:BK[]:BGM[]*/"
                ,"/*NEXT[GAME]*/"
                , "", "", "", "", "", "", "", "", "", ""
                , "", "", "", "", "", "", "", "", "", ""
                , "", "", "", "", "", "", ""
        }
        // キャラ 3
        ,{
                "/*00:AC[BKOUT],[----],BK[],BGM[STOP]*/"
                ,"/*00:AC[BKIN],[----],BK[],BGM[]*/"
                ,"/*01:AC[]:[1,1],[COMN_chr08_act3],[0,350]:[0,1],[COMN_chr03_act1],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][]"
                ,"[将棋アイドル][さぁ、次こそ負けませんよ！##実はこの道場にはすごい人がいるんです！]"
                ,"/*02:AC[]:[1,2],[COMN_chr08_act3],[0,350]:[0,0],[COMN_chr03_act1],[0,-350]:BK[]:BGM[]*/"
                ,"/*02:AC[]:[1,1],[COMN_chr04_act3],[0,350]:[0,0],[COMN_chr03_act1],[0,-350]:BK[]:BGM[]*/"
                ,"[ラノベ作家][呼んだかい？　そして読んだかい？]"
                ,"[将棋アイドル][]"
                ,"/*03:AC[]:[1,0],[COMN_chr04_act3],[0,350]:[0,0],[COMN_chr03_act6],[0,-350]:BK[]:BGM[]*/"
                ,"[ラノベ作家][]"
                ,"[将棋アイドル][はい！##呼びましたし、いつも読んでます☆]"
                ,"/*04:AC[]:[1,0],[COMN_chr04_act3],[0,350]:[0,2],[COMN_chr03_act6],[0,-350]:BK[]:BGM[]*/"
                ,"/*04:AC[]:[1,0],[COMN_chr04_act3],[0,350]:[0,1],[COMN_chr08_act8],[0,-350]:BK[]:BGM[]*/"
                ,"[ラノベ作家][]"
                ,"[香川愛生][読んだって…もしかして？]"
                ,"/*05:AC[]:[1,0],[COMN_chr04_act3],[0,350]:[0,2],[COMN_chr08_act8],[0,-350]:BK[]:BGM[]*/"
                ,"/*05:AC[]:[1,0],[COMN_chr04_act3],[0,350]:[0,1],[COMN_chr03_act3],[0,-350]:BK[]:BGM[]*/"
                ,"[ラノベ作家][]"
                ,"[将棋アイドル][この人は将棋ライトノベルの作家さん##なんですよ！##ベストセラーをばんばん出しちゃって！]"
                ,"/*06:AC[]:[1,0],[COMN_chr04_act3],[0,350]:[0,2],[COMN_chr03_act3],[0,-350]:BK[]:BGM[]*/"
                ,"/*06:AC[]:[1,0],[COMN_chr04_act3],[0,350]:[0,1],[COMN_chr08_act6],[0,-350]:BK[]:BGM[]*/"
                ,"[ラノベ作家][]"
                ,"[香川愛生][わあ。##私もファンなんです。##サインもらってもいいですか？]"
                ,"/*07:AC[]:[1,0],[COMN_chr04_act6],[0,350]:[0,0],[COMN_chr08_act6],[0,-350]:BK[]:BGM[]*/"
                ,"[ラノベ作家][なんと望外な展開ッ……！##そのかわりに一局どうですか！？]"
                ,"[香川愛生][]"
                ,"/*08:AC[]:[1,0],[COMN_chr04_act6],[0,350]:[0,0],[COMN_chr08_act8],[0,-350]:BK[]:BGM[]*/"
                ,"[ラノベ作家][]"
                ,"[香川愛生][あっはい、お安い御用です。##お手柔らかに……！]"
                ,"/*09:AC[]:[1,2],[COMN_chr04_act6],[0,350]:[0,2],[COMN_chr08_act8],[0,-350]:BK[]:BGM[]*/"
                ,"/*NEXT[GAME]*/"
                , "", "", "", "", "", "", "", "", "", ""
                , "", "", "", "", "", "", "", "", "", ""
                , "", "", "", "", "", "", "", ""
        }
        // キャラ 4
        ,{
                "/*00:AC[BKOUT],[----],BK[],BGM[STOP]*/"
                ,"/*00:AC[BKIN],[----],BK[],BGM[]*/"
                ,"/*01:AC[]:[1,1],[COMN_chr08_act3],[0,350]:[0,1],[COMN_chr04_act1],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][]"
                ,"[ラノベ作家][先ほどは世を忍ぶ仮の姿ァ……##次こそ真の姿を見せましょうぞ。]"
                ,"/*02:AC[]:[1,0],[COMN_chr08_act3],[0,350]:[0,2],[COMN_chr04_act1],[0,-350]:BK[]:BGM[]*/"
                ,"/*02:AC[]:[1,0],[COMN_chr08_act3],[0,350]:[0,1],[COMN_chr05_act3],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][]"
                ,"[将棋実況者][みなさんこんにちは！##将棋実況者でーす。]"
                ,"/*03:AC[]:[1,0],[COMN_chr08_act5],[0,350]:[0,0],[COMN_chr05_act3],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][あれ？##なんだかどこかで見たような…]"
                ,"[将棋実況者][]"
                ,"/*04:AC[]:[1,0],[COMN_chr08_act5],[0,350]:[0,0],[COMN_chr05_act8],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][]"
                ,"[将棋実況者][えっ。##い、いやいやいや。##そんなのただの相掛かりですよ！]"
                ,"/*05:AC[]:[1,0],[COMN_chr08_act2],[0,350]:[0,0],[COMN_chr05_act8],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][…言いがかり、って言いたいのね。##実況というのは？]"
                ,"[将棋実況者][]"
                ,"/*06:AC[]:[1,0],[COMN_chr08_act2],[0,350]:[0,0],[COMN_chr05_act1],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][]"
                ,"[将棋実況者][対局しながら実況する##動画を配信しているんです。##これでもかなりの売れっ子ォなんですよ～]"
                ,"/*07:AC[]:[1,0],[COMN_chr08_act1],[0,350]:[0,0],[COMN_chr05_act1],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][物好きなひともいるもんね。##では指してみましょうか。]"
                ,"[将棋実況者][]"
                ,"/*08:AC[]:[1,0],[COMN_chr08_act1],[0,350]:[0,0],[COMN_chr05_act6],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][]"
                ,"[将棋実況者][それでは対戦##よろしくお願いしまァす！]"
                ,"/*09:AC[]:[1,0],[COMN_chr08_act7],[0,350]:[0,0],[COMN_chr05_act6],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][いきなり実況開始！？]"
                ,"[将棋実況者][]"
                ,"/*10:AC[]:[1,2],[COMN_chr08_act1],[0,350]:[0,2],[COMN_chr05_act6],[0,-350]:BK[]:BGM[]*/"
                ,"/*NEXT[GAME]*/"
                , "", "", "", "", "", "", "", "", "", ""
                , "", "", "", "", "", "", "", "", "", ""
                , "", "", "", "", "", "", "", ""
        }
        // キャラ 5
        ,{
                "/*00:AC[BKOUT],[----],BK[],BGM[STOP]*/"
                ,"/*00:AC[BKIN],[----],BK[],BGM[]*/"
                ,"/*01:AC[]:[1,1],[COMN_chr08_act3],[0,350]:[0,1],[COMN_chr05_act3],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][]"
                ,"[将棋実況者][みなさんこんにちは！##将棋実況者です。##さぁて今週の対戦相手さんは～？]"
                ,"/*02:AC[]:[1,0],[COMN_chr08_act5],[0,350]:[0,0],[COMN_chr05_act3],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][（歩で叩いてやりたいなこの人…）]"
                ,"[将棋実況者][]"
                ,"/*03:AC[]:[1,0],[COMN_chr08_act5],[0,350]:[0,0],[COMN_chr05_act2],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][]"
                ,"[将棋実況者][今日ペアを組むのは、##お母さんがロシア人の金髪の美少女。##アナスタシアちゃんです！]"
                ,"/*04:AC[]:[1,2],[COMN_chr08_act5],[0,350]:[0,0],[COMN_chr05_act2],[0,-350]:BK[]:BGM[]*/"
                ,"/*04:AC[]:[1,1],[COMN_chr06_act3],[0,350]:[0,0],[COMN_chr05_act2],[0,-350]:BK[]:BGM[]*/"
                ,"[アナスタシア][ズトラーストヴィチェ！##アーニャだよ！]"
                ,"[将棋実況者][]"
                ,"/*05:AC[]:[1,0],[COMN_chr06_act3],[0,350]:[0,0],[COMN_chr05_act3],[0,-350]:BK[]:BGM[]*/"
                ,"[アナスタシア][]"
                ,"[将棋実況者][アナスタシアちゃんはアマの大会を##勝ち上がってプロ参加の棋戦にも##出場するほどの実力者！]"
                ,"/*06:AC[]:[1,0],[COMN_chr06_act6],[0,350]:[0,0],[COMN_chr05_act3],[0,-350]:BK[]:BGM[]*/"
                ,"[アナスタシア][まだしょうぎ始めたばっかだけどね。]"
                ,"[将棋実況者][]"
                ,"/*07:AC[]:[1,0],[COMN_chr06_act6],[0,350]:[0,0],[COMN_chr05_act2],[0,-350]:BK[]:BGM[]*/"
                ,"[アナスタシア][]"
                ,"[将棋実況者][どんな対局になるのか楽しみですね！]"
                ,"/*08:AC[]:[1,2],[COMN_chr06_act6],[0,350]:[0,0],[COMN_chr05_act2],[0,-350]:BK[]:BGM[]*/"
                ,"/*08:AC[]:[1,1],[COMN_chr08_act1],[0,350]:[0,0],[COMN_chr05_act2],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][全部実況してくれるから##ある意味ラクですね…。]"
                ,"[将棋実況者][]"
                ,"/*09:AC[]:[1,2],[COMN_chr08_act1],[0,350]:[0,2],[COMN_chr05_act2],[0,-350]:BK[]:BGM[]*/"
                ,"/*NEXT[GAME]*/"
                , "", "", "", "", "", "", "", "", "", ""
                , "", "", "", "", "", "", "", "", "", ""
                , "", "", "", "", "", "", "", "", "", ""
        }
        // キャラ 6
        ,{
                "/*00:AC[BKOUT],[----],BK[],BGM[STOP]*/"
                ,"/*00:AC[BKIN],[----],BK[],BGM[]*/"
                ,"/*01:AC[]:[1,1],[COMN_chr08_act3],[0,350]:[0,1],[COMN_chr06_act5],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][]"
                ,"[アナスタシア][もう、こうなったら##この道場でイチバン強いひとを##呼ぶしかない。]"
                ,"/*02:AC[]:[1,0],[COMN_chr08_act4],[0,350]:[0,0],[COMN_chr06_act5],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][一番強いひと？]"
                ,"[アナスタシア][]"
                ,"/*03:AC[]:[1,0],[COMN_chr08_act4],[0,350]:[0,0],[COMN_chr06_act1],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][]"
                ,"[アナスタシア][サオトメーーー！]"
                ,"/*04:AC[]:[1,2],[COMN_chr08_act4],[0,350]:[0,0],[COMN_chr06_act1],[0,-350]:BK[]:BGM[]*/"
                ,"/*04:AC[]:[1,1],[COMN_chr07_act8],[0,350]:[0,0],[COMN_chr06_act1],[0,-350]:BK[]:BGM[]*/"
                ,"[早乙女 香][アーニャ…！##大きな声をださないの。]"
                ,"[アナスタシア][]"
                ,"/*05:AC[]:[1,0],[COMN_chr07_act8],[0,350]:[0,0],[COMN_chr06_act8],[0,-350]:BK[]:BGM[]*/"
                ,"[早乙女 香][]"
                ,"[アナスタシア][あ。##イズヴィニーチェ…ごめんなさい。]"
                ,"/*06:AC[]:[1,2],[COMN_chr07_act8],[0,350]:[0,2],[COMN_chr06_act8],[0,-350]:BK[]:BGM[]*/"
                ,"/*06:AC[]:[1,1],[COMN_chr08_act2],[0,350]:[0,1],[COMN_chr07_act3],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][あなたが早乙女さんね。]"
                ,"[早乙女 香][]"
                ,"/*07:AC[]:[1,0],[COMN_chr08_act2],[0,350]:[0,0],[COMN_chr07_act3],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][]"
                ,"[早乙女 香][はじめまして。##お会いできて光栄です。]"
                ,"/*08:AC[]:[1,0],[COMN_chr08_act2],[0,350]:[0,2],[COMN_chr07_act3],[0,-350]:BK[]:BGM[]*/"
                ,"/*08:AC[]:[1,0],[COMN_chr08_act2],[0,350]:[0,1],[COMN_chr06_act6],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][]"
                ,"[アナスタシア][サオトメは強いんだよ！##ジョリューだからね！]"
                ,"/*09:AC[]:[1,0],[COMN_chr08_act1],[0,350]:[0,0],[COMN_chr06_act6],[0,-350]:BK[]:BGM[]*/"
                ,"[香川愛生][楽しみですね。##それでは始めましょうか。]"
                ,"[アナスタシア][]"
                ,"/*10:AC[]:[1,2],[COMN_chr08_act1],[0,350]:[0,2],[COMN_chr06_act6],[0,-350]:BK[]:BGM[]*/"
                ,"/*NEXT[GAME]*/"
                
                , "", "", "", "", "", "", "", "", "", ""
                , "", "", "", "", "", "", "", "", "", ""
                , "", "", "", "", "", ""
        }
    };

    // スプリプト状態
    public enum CMDTYPE {
        /// <summary>
        /// ReadCommand returns these as plain ints: 0 for the NEXT[GAME] line, 1 for a control
        /// line, 2 for a character line and 3 for a talk pair. It also returns -1 for a failed
        /// character line, which has no member and makes ProcCommand stop.
        /// </summary>
        CMD_END,		// 終了
        CMD_CTRL,       // 制御コマンド
        CMD_CHARA,      // 画像表示
        CMD_TALK        // 会話
    };

    // タイマID
    public enum TM {
        /// <summary>
        /// StartTimer acts only on TM_TALK; EndTimer also handles TM_BLACKIN and TM_BLACKOUT by
        /// clearing m_bAutoBlack.
        /// </summary>
        TM_AUTOPLAY,	// 自動再生
        TM_TALK,         // 会話
        TM_BLACKIN,      // ブラックイン
        TM_BLACKOUT      // ブラックアウト
    };


    /// <summary>
    /// One portrait slot as read from a character line. For [1,1],[COMN_chr08_act6],[0,350] it
    /// gives side 1, fade 1, image COMN_chr08_act6, posX 0 and posY 350. fade 1 fades the picture
    /// in and 2 fades it out. posX and posY are not applied to the picture; they become the message
    /// window position when this slot speaks. exist is false when no Y value parses, as with
    /// [],[],[], and SetCharacter then hides the slot.
    /// </summary>
    public struct CharacterAct {
        public bool exist;
        public int side;
        public int fade;
        public string image;
        public int posX;
        public int posY;

        /// <summary>
        /// Lists every field in declaration order, comma separated, for log output.
        /// </summary>
        public override string ToString() {
            return string.Format("{0}, {1}, {2}, {3}, {4}, {5}", exist, side, fade, image, posX, posY);
        }
    }

    // ウィンドウ描画フラグ

    private string m_szName1 = "";
    /// <summary>
    /// Name and text from the first line of a talk pair, which belongs to slot 1; an empty text
    /// means that slot is silent for this step.
    /// </summary>
    private string m_szTalk1 = "";

    /// <summary>
    /// Name and text from the second line of the pair, which belongs to slot 2.
    /// </summary>
    private string m_szName2 = "";
    private string m_szTalk2 = "";

    /// <summary>
    /// The text being typed out: whichever of m_szTalk1 or m_szTalk2 is non-empty, with slot 1
    /// winning when both are.
    /// </summary>
    private string m_szTalk = "";

    /// <summary>
    /// Set by MyDestroy after its wait. ProcCommand returns at once while it is true, and
    /// OnShowWindow clears it.
    /// </summary>
    private bool m_bExit = false;	// 終了

    /// <summary>
    /// Wanted visibility of the message window and of the cursor; DrawEventWnd copies these flags
    /// to the GameObjects.
    /// </summary>
    private bool m_bDrawTalk = false;
    private bool m_bDrawCursor = false;

    /// <summary>
    /// While true, OnCommand ignores every command; OnCreate and EndTimer's blackout cases clear
    /// it.
    /// </summary>
    private bool m_bAutoBlack = false;
    /// <summary>
    /// True while the typewriter coroutine runs, so a NEXT click completes the text instead of
    /// advancing.
    /// </summary>
    private bool m_bAutoTalk = false;

    /// <summary>
    /// Chooses the table: true reads m_szEventCmd, false reads m_szEvent2Cmd.
    /// </summary>
    private bool m_bBeforeEvent = true;

    /// <summary>
    /// Column of the next line to read in the chosen row. OnInitWindow resets it to 0, and
    /// ProcCommand moves it past each line it uses.
    /// </summary>
    private int m_nEventCmd = 0;		// 現在のスクリプト

    /// <summary>
    /// Length of m_szTalk and how many of its characters are shown; the typewriter stops when the
    /// two meet.
    /// </summary>
    private int m_nTalkLen = 0;
    private int m_nTalkCur = 0;

    /// <summary>
    /// Message window position, taken from the speaking slot's posX and posY.
    /// </summary>
    private int m_nPosX;
    private int m_nPosY;

    /// <summary>
    /// Step counter. It starts at 1 and goes up after every ProcCommand called from OnShowWindow or
    /// a NEXT click; a character line numbered above it waits for a later step.
    /// </summary>
    private int m_nCmdNo = 1;
    private int m_nCurCmdNo = 0;

    /// <summary>
    /// Kept between lines, so a field that fails to parse keeps its previous value.
    /// </summary>
    private CharacterAct m_chara1;
    private CharacterAct m_chara2;

    /// <summary>
    /// Scene objects assigned in the inspector. Each character name object shows its label through
    /// its second child.
    /// </summary>
    public GameObject character1Tex;
    public GameObject character1Name;
    public GameObject character2Tex;
    public GameObject character2Name;
    public GameObject eventMsgWnd;
    public GameObject msgText;
    public GameObject cursor;
    public GameObject bg;
    public GameObject btnSkip;

    /// <summary>
    /// Chooses what MyDestroy does at the end: true starts the game, false returns to pair
    /// settings.
    /// </summary>
    private bool m_bStartGame = true;
    public static Event_Root Instance;

    /// <summary>
    /// Gates touch, the skip button and key polling. OnInitWindow sets it, and MyDestroy clears it
    /// before its wait.
    /// </summary>
    public bool isEnableKey = false;

    /// <summary>
    /// Matches the 60-entry width of each script row.
    /// </summary>
    public const int MAX_EVENT_COUNT = 60;
    /// <summary>
    /// Runs before the panel is first used. It publishes Instance, makes the panel fully opaque and
    /// deactivates the object, so it stays hidden until it is activated again.
    /// </summary>
    void Awake() {
        Instance = this;

        transform.gameObject.GetComponent<UIPanel>().alpha = 1f;
        gameObject.SetActive(false);

    }

    // Use this for initialization
    void Start() {

    }

    // Events 作成時
    void OnCreate() {
        // Clears the per-run flags and starts the step counter at 1 again; the script index is
        // reset separately by OnInitWindow after this call.
        m_bExit = false;
        m_bDrawTalk = false;
        m_bDrawCursor = false;
        m_bAutoBlack = false;
        m_bAutoTalk = false;
        m_nCmdNo = 1;
        m_nCurCmdNo = 0;

        // Empties the label so text from the last run does not show before the first line types
        // out.
        msgText.GetComponent<UILabel>().text = "";
    }

    // ウィンドウ初期化時
    public void OnInitWindow(bool bStartGame = true, bool bBefore = true) {
        // Must run before OnShowWindow, because it picks the table and end action and rewinds the
        // script. Without it, m_nEventCmd still points where the previous run stopped, so the next
        // step could end at once.
        m_bStartGame = bStartGame;
        m_bBeforeEvent = bBefore;

        // Global keys go off while this scene's own input goes on, so key presses reach only the
        // conversation until MyDestroy turns global keys back on.
        GameRes.g_GameRes.EnableKey(false);
        isEnableKey = true;

        GameRes.g_GameRes.SetGameWndId(GameRes.GAME_WND_ID.GAME_WND_EVENT);

        // The board background behind the portraits is swapped for this scene's picture.
        GameRes.g_GameRes.boardBG.GetComponent<UITexture>().mainTexture = Resources.Load("UI/I1/I1_bg_1") as Texture;
        GameRes.g_GameRes.HideCursor();

        Game.GameEngine.ResetMainBoard();

        OnCreate();

        SoundManager.m_pYomiSound.PlayBGM(Game.GameEngine.WSD_BGM_REPLAY);
        // Rewinds to the first line of the chosen row, which is the BKOUT control line.
        m_nEventCmd = 0;
    }

    // ウィンドウ表示時
    public void OnShowWindow(bool bShowHide = false) {
        // Cleared here so that a run after an earlier exit is not stopped by ProcCommand's early
        // return.
        m_bExit = false;
        Global.g_userInfo.SetGameMode(Global.GAME_MODE.GAME_MODE_PAIR);
        btnSkip.SetActive(true);

        ProcCommand();
        m_nCmdNo++;
    }

    // Events 描画
    void DrawEventWnd() {
        // 会話中なら描画
        if (m_bDrawTalk) {
            eventMsgWnd.SetActive(true);

            // Each name plate shows only when that slot has a name in the current talk pair, so a
            // [][] line hides slot 2's plate.
            if (m_szName1.Length > 0)
                character1Name.SetActive(true);
            else
                character1Name.SetActive(false);


            if (m_szName2.Length > 0)
                character2Name.SetActive(true);
            else
                character2Name.SetActive(false);

        } else {
            // With no talk to draw, the window and both name plates are hidden together.
            eventMsgWnd.SetActive(false);
            character1Name.SetActive(false);
            character2Name.SetActive(false);
        }

        // The cursor follows m_bDrawCursor in both cases.
        cursor.SetActive(m_bDrawCursor);

    }

    /// <summary>
    /// Adds the AnimationSolver on first use, so any button can be animated without having one in
    /// the scene beforehand.
    /// </summary>
    public void PlayClickedAnim(GameObject obj)
    {
        if (obj.GetComponent<AnimationSolver>() == null)
        {
            obj.AddComponent<AnimationSolver>();
        }
        obj.GetComponent<AnimationSolver>().ClickCmdButton();
    }

    /// <summary>
    /// Returns the text after the first strStart up to the next strEnd. A missing non-empty
    /// strStart gives empty; a missing or empty strEnd gives the rest of the string. With an empty
    /// strStart it returns the prefix before strEnd, the whole string when strEnd is absent, and
    /// empty when strEnd is at index 0. Example: SubString of [1,1] with [ and , gives 1.
    /// </summary>
    private String SubString(String strIn, String strStart, String strEnd = "") {
        // Empty input gives empty output, which covers the padding entries.
        if (strIn.Length == 0)
            return "";

        int nEnd = 0;

        // An empty strStart means take the prefix. IndexOf with an empty string returns 0, so when
        // strEnd is absent or first, the code below runs from index 0.
        if (strStart.Length == 0) {
            nEnd = strIn.IndexOf(strEnd);
            if (nEnd > 0)
                return strIn.Substring(0, nEnd);
        }

        int nStart = strIn.IndexOf(strStart);

        // Start marker missing: there is nothing between the markers, so the result is empty.
        if (nStart == -1)
            return "";

        // Moves past the marker so it is not part of the result.
        nStart += strStart.Length;

        if (strEnd.Length > 0) {
            // The end marker is searched only after the start marker, so an earlier strEnd is not
            // found. nEnd is relative to nStart, which is why Substring takes it as a length.
            nEnd = strIn.Substring(nStart).IndexOf(strEnd);

            // No end marker: everything after the start marker is returned.
            if (nEnd == -1)
                return strIn.Substring(nStart);
            else
                return strIn.Substring(nStart, nEnd);

        } else
            return strIn.Substring(nStart);
    }

    // 対話イベントの解釈
    private void ReadTalkCmd(String strCmd, ref String charaName, ref String charaMsg) {
        // The name lies between the first [ and the next ], and the text starts after the first
        // ][. So [A][B] gives name A and text B, and [][] gives two empty strings.
        charaName = SubString(strCmd, "[", "]");
        charaMsg = SubString(strCmd, "][", "]");
        // ## marks a line break in the script, so [A][B##C] yields B, a newline, then C; the
        // newline counts as one character for the typewriter.
        charaMsg = charaMsg.Replace("##", "\n");
    }

    /// <summary>
    /// Writes nVal only on success. Empty or null input returns false without touching it. A parse
    /// failure is logged and returns false with nVal unchanged, since int.Parse throws before the
    /// assignment.
    /// </summary>
    private bool ToInt(String strVal, ref int nVal) {
        if (String.IsNullOrEmpty(strVal))
            return false;

        try {
            nVal = int.Parse(strVal);
            return true;
        } catch (Exception e) {
            Debug.Log("Parse Int Error :" + e.Message);
        }
        return false;
    }

    // 画像表示イベント中の行を解析する
    private bool ReadCharacter(String strChara, ref CharacterAct charaAct) {
        // Trace for [1,1],[COMN_chr08_act6],[0,350]. chara is the prefix [1,1], and fade is
        // [COMN_chr08_act6], the bracket after the first ],. pos is [0,350], found after the first
        // ],[. side and share come out as 1 and 1, image as COMN_chr08_act6, and click and pos_y
        // as 0 and 350.
        String chara = SubString(strChara, "", ",[");
        String fade = SubString(strChara, "],", ",[");
        // Without ],[ the slot has fewer than three brackets, so nothing is read and the slot
        // keeps its old values.
        int n = strChara.IndexOf("],[");

        if (n == -1)
            return false;

        // Skips the three characters of ],[ so that the next ], found is the one just before the
        // third bracket.
        String pos = SubString(strChara.Substring(n + 3), "],", "");

        String side = SubString(chara, "[", ",");
        String share = SubString(chara, ",", "]");
        String image = SubString(fade, "[", "]");

        String click = SubString(pos, "[", ",");
        String pos_y = SubString(pos, ",", "]");

        // 表裏判定
        ToInt(side, ref charaAct.side);

        // フェード
        ToInt(share, ref charaAct.fade);

        // OUT/IN判定
        ToInt(click, ref charaAct.posX);
        // Only the Y value decides the result; the first three ToInt calls can fail and leave
        // their fields as they were. For the empty slot [],[],[], side reads as ] and pos_y as
        // empty, so the slot becomes absent.
        bool bRes = ToInt(pos_y, ref charaAct.posY);

        // IN/OUT
        if (bRes) {
            // image is set only here, so an absent slot keeps its last image name.
            charaAct.image = image;
            charaAct.exist = true;
            return bRes;
        } else {
            charaAct.exist = false;
            return bRes;
        }
    }

    private bool ReadCharaCmd(String strCmd, ref int cmdNo, ref CharacterAct charaAct1, ref CharacterAct charaAct2) {
        String no = SubString(strCmd, "/*", ":");

        // A line without a number leaves cmdNo as it was.
        if (no.Length > 0) {
            if (!ToInt(no, ref cmdNo)) {
                return false;
            }
        }

        String chara = SubString(strCmd, "AC[]:", ":");

        int n = strCmd.IndexOf("AC[]:");

        if (n == -1) {
            return false;
        }
        // 5 is the length of AC[]:, so the search for slot 2 starts right after it.
        n += 5;
        // The first ]: after AC[]: closes slot 1, so the example line yields
        // [0,1],[COMN_chr02_act1],[0,-350].
        String back = SubString(strCmd.Substring(n), "]:", ":BK");

        if (chara.Length == 0 || back.Length == 0)
            return false;

        bool b1 = ReadCharacter(chara, ref charaAct1);
        bool b2 = ReadCharacter(back, ref charaAct2);

        // A slot that failed at ReadCharacter's ],[ check keeps its old exist state. A slot that
        // got past that check but had no Y value is now marked absent.
        if (!b1 && !b2)
            return false;

        return true;
    }

    // 制御コマンド解析
    private bool ReadControlCmd(String strCmd, ref String strCtrl, ref String bk, ref String bgm) {
        strCtrl = SubString(strCmd, "AC[", "]");

        if (strCtrl.Length == 0)
            return false;

        bk = SubString(strCmd, "BK[", "]");
        bgm = SubString(strCmd, "BGM[", "]");

        return true;
    }
    // ==================================================

    // コマンドを解析する
    private int ReadCommand() // 1:制御コマンド 2:画像コマンド 3:会話コマンド -1:エラー
    {
        // The partner index picks the row in both tables.
        int line = Global.g_userInfo.GetPairChara();
        String strCmd;

        if (m_bBeforeEvent)
            strCmd = m_szEventCmd[line, m_nEventCmd];
        else
            strCmd = m_szEvent2Cmd[line, m_nEventCmd];

        // The cursor is hidden whenever a line is read; SetTalk or the end of typing shows it
        // again.
        m_bDrawCursor = false;

        cursor.SetActive(m_bDrawCursor);

        // ペアイベント終了
        if (strCmd == "/*NEXT[GAME]*/") {
            // Exact match only. The NEXT line has no step number, so it ends the script in the
            // same ProcCommand pass as the step before it.
            return 0;
        }

        // /* を含まない文字列は会話文
        if (strCmd.IndexOf("/*") == -1) {
            ReadTalkCmd(strCmd, ref m_szName1, ref m_szTalk1);

            // Moves onto the partner line. ProcCommand adds one more after SetTalk, so the pair
            // uses two entries; for example, a pair at 3 and 4 leaves m_nEventCmd at 5.
            m_nEventCmd++;

            if (m_bBeforeEvent)
                strCmd = m_szEventCmd[line, m_nEventCmd];
            else
                strCmd = m_szEvent2Cmd[line, m_nEventCmd];

            ReadTalkCmd(strCmd, ref m_szName2, ref m_szTalk2);

            return (int)CMDTYPE.CMD_TALK;
        }

        // AC[]:の文字列がなければキャラ追加イベント以外のコマンド
        if (SubString(strCmd, "AC[", "]").Length == 0) {
            // 解析失敗
            if (!ReadCharaCmd(strCmd, ref m_nCurCmdNo, ref m_chara1, ref m_chara2)) {
                // The index is not moved on failure, so the next ProcCommand reads the same line
                // again.
                return -1;
            }

            // Reached when the bracket after AC is empty, as in AC[]:; lines such as AC[BKOUT]
            // take the else branch.
            return (int)CMDTYPE.CMD_CHARA;

        } else {
            String actCtrl = "";
            String actBack = "";
            String actBGM = "";

            ReadControlCmd(strCmd, ref actCtrl, ref actBack, ref actBGM);

            return (int)CMDTYPE.CMD_CTRL;
        }
    }

    /// <summary>
    /// Applies m_chara1 and m_chara2 to the two portrait objects. A slot with exist set has its
    /// texture loaded from Resources under UI/COMMON/ plus the image name, and its name plate
    /// shown. fade 1 starts a fade-in, 2 hides the plate and starts a fade-out, and 0 leaves the
    /// alpha as it is. A slot without exist is hidden together with its plate.
    /// </summary>
    private void SetCharacter() {
        // キャラ１ 作る
        if (m_chara1.exist) {
            character1Tex.SetActive(true);
            // Resources.Load returns null when no asset has that path, and the as cast then also
            // gives null.
            character1Tex.GetComponent<UITexture>().mainTexture = Resources.Load("UI/COMMON/" + m_chara1.image) as Texture;
            character1Name.SetActive(true);

            // キャラ1フェードイン
            if (m_chara1.fade == 1) {

                StartCoroutine(FadeImage(false, character1Tex.GetComponent<UITexture>()));
            } // キャラ1フェードアウト
            else if (m_chara1.fade == 2) {
                // The plate is hidden right away while the picture fades out over about half a
                // second.
                character1Name.SetActive(false);
                StartCoroutine(FadeImage(true, character1Tex.GetComponent<UITexture>()));
            }

        } else {
            character1Tex.SetActive(false);
            character1Name.SetActive(false);
        }

        // キャラ２生成
        if (m_chara2.exist) {
            character2Tex.SetActive(true);
            character2Name.SetActive(true);

            character2Tex.GetComponent<UITexture>().mainTexture = Resources.Load("UI/COMMON/" + m_chara2.image) as Texture;

            // キャラ2フェードイン
            if (m_chara2.fade == 1) {

                StartCoroutine(FadeImage(false, character2Tex.GetComponent<UITexture>()));
            } // キャラ2フェードアウト
            else if (m_chara2.fade == 2) {
                character2Name.SetActive(false);
                StartCoroutine(FadeImage(true, character2Tex.GetComponent<UITexture>()));
            }
        } else {
            character2Tex.SetActive(false);
            character2Name.SetActive(false);
        }
    }

    /// <summary>
    /// Steps alpha by two per second of frame time, so a full fade takes about 0.5 s; at 60 frames
    /// per second each frame moves it about 0.033. The loop stops at the first step outside 0 to 1,
    /// so the last alpha written is the last value within that range.
    /// </summary>
    IEnumerator FadeImage(bool fadeAway, UITexture tex) {
        // fade from opaque to transparent
        if (fadeAway) {
            // loop over 0.5 seconds backwards
            for (float i = 1; i >= 0; i -= Time.deltaTime * 2) {

                // Only alpha changes; the colour stays white so the texture is not tinted.
                tex.color = new Color(1f, 1f, 1f, i);
                yield return null;
            }
        }
        // fade from transparent to opaque
        else {
            // loop over 0.5 seconds
            for (float i = 0; i <= 1; i += Time.deltaTime * 2) {
                tex.color = new Color(1f, 1f, 1f, i);
                yield return null;
            }
        }
    }

    // イベント画面表示
    private void SetTalk() {
        // Slot 1 wins when both lines have text. Example: [A][hello] with [B][] shows hello at
        // slot 1's posX and posY, such as 0,350. [A][] with [B][hi] shows hi at slot 2's position,
        // such as 0,-350. When both texts are empty, the text and position stay from the previous
        // pair.
        if (m_szTalk1.Length > 0) {
            m_szTalk = m_szTalk1;
            m_nPosX = m_chara1.posX;
            m_nPosY = m_chara1.posY;

        } else if (m_szTalk2.Length > 0) {
            m_szTalk = m_szTalk2;
            m_nPosX = m_chara2.posX;
            m_nPosY = m_chara2.posY;
        }

        // A name plate label is written only when the name is non-empty. An empty name keeps the
        // old label, but DrawEventWnd hides that plate.
        if (m_szName1.Length > 0) {
            character1Name.transform.GetChild(1).gameObject.GetComponent<UILabel>().text = m_szName1;

        }

        if (m_szName2.Length > 0) {
            character2Name.transform.GetChild(1).gameObject.GetComponent<UILabel>().text = m_szName2;
        }

        if (eventMsgWnd.transform.localPosition.x != m_nPosX ||
            eventMsgWnd.transform.localPosition.y != m_nPosY) {
            m_bDrawTalk = false;
        }

        // z is 0; x and y come from the speaking slot.
        eventMsgWnd.transform.localPosition = new Vector3(m_nPosX, m_nPosY, 0);

        // Cleared so the typewriter starts from nothing.
        msgText.GetComponent<UILabel>().text = "";

        // Resetting the count to 0 lets OnTimer_Talk reveal the text from its first character.
        m_nTalkLen = m_szTalk.Length;
        m_nTalkCur = 0;

        // These flags reach the screen when DrawEventWnd runs from EndTimer or MyDestroy; only the
        // cursor is shown at once, below.
        m_bDrawTalk = true;
        m_bDrawCursor = true;

        cursor.SetActive(m_bDrawCursor);
        // Starts typing at 20 ms per character and sets m_bAutoTalk.
        StartTimer((int)TM.TM_TALK);
    }
    // =================================================

    void UpdateBoard() {

    }

    /// <summary>
    /// Touch input advances only while isEnableKey is set, the same gate used for keys and the skip
    /// button.
    /// </summary>
    public void OnTouchDown() {
        if (!isEnableKey)
            return;

        OnCommand("ID_BTN_EVENT_NEXT");

    }

    // ==================== Timer Callback ============
    Coroutine cAutoTalk;

    /// <summary>
    /// Typewriter: each pass shows one more character of m_szTalk and then waits nTime seconds, so
    /// a 10-character text takes at least 0.2 s at 0.02 s. A click stops it early through EndTimer.
    /// </summary>
    IEnumerator OnTimer_Talk(float nTime) {
        while (m_nTalkCur < m_nTalkLen) {
            m_nTalkCur++;
            // Substring from index 0 with the current count, so the label always shows a prefix of
            // the text, with ## breaks included as newlines.
            String line = m_szTalk.Substring(0, m_nTalkCur);

            msgText.GetComponent<UILabel>().text = line;
            yield return new WaitForSeconds(nTime);
        }

        // Once the full text is shown, the cursor is shown and EndTimer clears m_bAutoTalk, so the
        // next click advances.
        m_bDrawCursor = true;
        EndTimer((int)TM.TM_TALK);
    }
    // =================================================

    // ターン制イベント解析
    private void ProcCommand() {
        // After MyDestroy sets m_bExit, no more lines are read, even if a click arrives.
        if (m_bExit) {
            return;
        }

        while (true) {
            int res = ReadCommand();

            // 解析失敗
            if (res == -1) {
                break;
            }

            Event_Root.CMDTYPE act = (Event_Root.CMDTYPE)res;

            // 終了
            if (act == Event_Root.CMDTYPE.CMD_END) {
                // Waits 1 s before leaving, which is longer than a 0.5 s fade, so fades begun by
                // the final character line can finish.
                StartCoroutine(MyDestroy(1));
                return;
            }

            // 制御コマンドはスルー
            if (act == Event_Root.CMDTYPE.CMD_CTRL) {
                // Control lines take no step of their own; the loop goes straight on to the next
                // line.
                m_nEventCmd++;
            }

            // 画像表示コマンドは画面更新
            if (act == Event_Root.CMDTYPE.CMD_CHARA) {
                if (m_nCmdNo < m_nCurCmdNo) {
                    break;
                }
                // イベント表示制御
                SetCharacter();

                m_nEventCmd++;
            }

            // 会話表示コマンドは画面更
            if (act == Event_Root.CMDTYPE.CMD_TALK) {
                // イベント表示制御
                SetTalk();

                // Moves past slot 2's line; ReadCommand already moved past slot 1's. The loop does
                // not stop after talk, so it goes on until it reaches the next step's character
                // line.
                m_nEventCmd++;
            }
        }
    }

    /// <summary>
    /// Like touch and key input, this path works only while isEnableKey is set, so a second skip,
    /// or a skip during MyDestroy's wait, does not end the scene twice.
    /// </summary>
    public void OnClickSkipBtn() {
        if (!isEnableKey)
            return;

        PlayClickedAnim(btnSkip);
        OnCommand("ID_BTN_EVENT_EXIT");
    }

    /// <summary>
    /// Handles the two commands sent by touch, keys and the skip button; any other string does
    /// nothing.
    /// </summary>
    public void OnCommand(string nCommand) {
        // All input is dropped while m_bAutoBlack is set.
        if (m_bAutoBlack)
            return;

        switch (nCommand) {
            // 次ページ
            case "ID_BTN_EVENT_NEXT": {
                    SetKeyLock();

                    // A click during typing finishes the text at once and stays on this step; only
                    // a click after the text is complete moves on.
                    if (m_bAutoTalk) {
                        m_nTalkCur = m_nTalkLen;
                        msgText.GetComponent<UILabel>().text = m_szTalk;
                        m_bDrawCursor = true;

                        EndTimer((int)TM.TM_TALK);
                        return;
                    }

                    SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_SET);
                    ProcCommand();
                    // Counted after the pass, so the next pass admits character lines numbered one
                    // higher.
                    m_nCmdNo++;
                }
                break;
            case "ID_BTN_EVENT_EXIT": {
                    SetKeyLock();

                    SoundManager.m_pYomiSound.PlaySE(Game.GameEngine.WSD_SE_SYOGI_SET);
                    // Half a second passes before the exit runs, against 1 s at the natural end of
                    // the script.
                    StartCoroutine(MyDestroy(0.5f));
                }
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Only TM_TALK starts anything; other ids are ignored.
    /// </summary>
    private void StartTimer(int nID) {
        int nTime = 0;

        switch (nID) {

            // 会話
            case (int)TM.TM_TALK:
                nTime = 20;
                m_bAutoTalk = true;
                // 0.001 times 20 turns the 20 ms interval into 0.02 seconds. The coroutine handle
                // is kept so EndTimer can stop it.
                cAutoTalk = StartCoroutine(OnTimer_Talk(0.001f * nTime));
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Stops the given timer's work, then always redraws the window from the current flags.
    /// </summary>
    private void EndTimer(int nID) {
        switch (nID) {
            case (int)TM.TM_TALK:
                m_bAutoTalk = false;

                // Null until the first talk has started.
                if (cAutoTalk != null) {
                    StopCoroutine(cAutoTalk);
                }

                break;

            case (int)TM.TM_BLACKIN:
            case (int)TM.TM_BLACKOUT:
                m_bAutoBlack = false;
                break;

            default:
                break;
        }

        // Applies m_bDrawTalk and m_bDrawCursor; this is the point at which SetTalk's message
        // window and name plates become visible.
        DrawEventWnd();
    }

    /// <summary>
    /// Key polling runs only while this scene owns input.
    /// </summary>
    void Update() {
        if (!isEnableKey)
            return;

        CheckKeyEvent();
    }

    public override void OnKeyHold(KEYS key, int nController) {

    }

    /// <summary>
    /// X behaves like the skip button, including its click animation; A and ALT_A behave like a
    /// touch.
    /// </summary>
    public override void OnKeyPress(KEYS key, int nController) {
        switch (key) {
            case KEYS.X:
                PlayClickedAnim(btnSkip);
                OnCommand("ID_BTN_EVENT_EXIT");
                break;
            case KEYS.A:
            case KEYS.ALT_A:
                OnCommand("ID_BTN_EVENT_NEXT");
                break;
        }
    }

    void SetKeyLock() {
    }

    /// <summary>
    /// Deactivates rather than fading out, so the panel is opaque again when the next scene
    /// activates it.
    /// </summary>
    IEnumerator HidePanel(float delay) {
        yield return new WaitForSeconds(delay);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Key polling, touch and the skip button stop at once through isEnableKey, before the wait; the
    /// rest runs after delay seconds. Setting m_bExit makes any later ProcCommand return immediately.
    /// </summary>
    IEnumerator MyDestroy(float delay = 0) {
        isEnableKey = false;
        m_bDrawTalk = false;
        m_bDrawCursor = false;
        // Hides the message window, name plates and cursor at once, so nothing lingers during the
        // wait.
        DrawEventWnd();

        yield return new WaitForSeconds(delay);

        // After the wait, the skip button hides, the window id goes back to none, and the panel
        // deactivates 0.33 s later.
        btnSkip.SetActive(false);

        GameRes.g_GameRes.SetGameWndId(GameRes.GAME_WND_ID.GAME_WND_NONE);
        StartCoroutine(HidePanel(0.33f));

        // From here ProcCommand returns at once, and the global keys disabled in OnInitWindow come
        // back on.
        m_bExit = true;
        GameRes.g_GameRes.EnableKey(true);

        // m_bStartGame, set in OnInitWindow, chooses between starting the pair game and returning
        // to pair settings; on the settings path m_bPairStoryGame is cleared first.
        if (m_bStartGame) {
            StartGame();
        } else {
            Game.GameEngine.m_bPairStoryGame = false;
            GotoPairSetting();
        }
    }

    /// <summary>
    /// Leaves for the pair settings window. It stops reading-aloud sound, the pair replay timer and
    /// the time count, hides the board and every control button, then switches window.
    /// </summary>
    void GotoPairSetting() {

        // ビデオが流れている時は停止する
        ShogiYomiage.Instance.YomiAgeSoundStop();

        Game.GameEngine.KillTimer(Game.GameEngine.TimeReplay.ePair);
        Game.GameEngine.ResetTimeCount();
        Game.GameEngine.DeactiveGameBoard();
        ControlButton_Root.Instance.HideAllButtons();

        // ペア将棋設定へ
        ShogiWndMgr.Instance.SwitchWindow(0, (int)ShogiWndMgr.ShogiWindow.PAIRSETTING_WND);
    }



    /// <summary>
    /// Activates the pair result menu object and opens its window.
    /// </summary>
    void GotoPMenu() {
        // ペア将棋結果メニューへ
        GameRes.g_GameRes.pMenu_Root.SetActive(true);
        GameRes.g_GameRes.pMenu_Root.GetComponent<PMenu_Root>().ShowWindow();
    }

    /// <summary>
    /// Fixes the pair game rules and then assigns the pair rule set to g_playRule. The values are
    /// CPU level 0, first player value 2, handicap value 0, and no time limit, no byoyomi and no
    /// time display for both players.
    /// </summary>
    private void SetparamsToRuleSetInfo() {
        Global.g_ruleSetInfo.ruleset_pair.nCpuLevel = 0;
        Global.g_ruleSetInfo.ruleset_pair.nFirstPlayer = 2;
        Global.g_ruleSetInfo.ruleset_pair.nTeaihatsu = 0;
        Global.g_ruleSetInfo.ruleset_pair.n1PHaveTime = (int)Global.TIME_LEVEL.TIME_NOLIMIT;
        Global.g_ruleSetInfo.ruleset_pair.n1PBoyomi = (int)Global.BOYOMI_LEVEL.BOYOMI_NO;
        Global.g_ruleSetInfo.ruleset_pair.n1PTimeCount = (int)Global.DPTIME_TYPE.DPTIME_NOUSE;
        Global.g_ruleSetInfo.ruleset_pair.n2PHaveTime = (int)Global.TIME_LEVEL.TIME_NOLIMIT;
        Global.g_ruleSetInfo.ruleset_pair.n2PBoyomi = (int)Global.BOYOMI_LEVEL.BOYOMI_NO;
        Global.g_ruleSetInfo.ruleset_pair.n2PTimeCount = (int)Global.DPTIME_TYPE.DPTIME_NOUSE;
        Global.g_playRule = Global.g_ruleSetInfo.ruleset_pair;
    }

    /// <summary>
    /// Order matters here: the rule setup leaves g_playRule.nCpuLevel at 0, and the level is set
    /// afterwards.
    /// </summary>
    private void StartGame()
    {
        // The game mode switches from GAME_MODE_PAIR, set in OnShowWindow, to GAME_MODE_PAIR_NEW
        // before the game window opens.
        Global.g_userInfo.SetGameMode(Global.GAME_MODE.GAME_MODE_PAIR_NEW);
        SetparamsToRuleSetInfo();
        // The same level as PairSettingWnd.GotoGame, so PairCharTab maps it back to the partner.
        Global.g_playRule.nCpuLevel = Global.PAIR_LEVELS[Global.g_userInfo.GetPairChara() + 1];
        // Called after the rules and CPU level are set, so it sees their final values before the
        // game window is shown.
        PlayerInfoRootControl.ME.UpdateValueToSetting();
        ShogiWndMgr.Instance.SwitchWindow(0, (int)ShogiWndMgr.ShogiWindow.GAME_WND);
    }
}
