/*
 * Shows a non-negative integer as a row of digit sprites, and picks the first of several such rows
 * that can hold a value. Initialize must run before Set, since it derives the largest showable
 * value from the sprite count and builds the ten digit sprite names that Set indexes. Set writes
 * digits from the first sprite onward and pads with zero sprites. SetFigureArray turns on only the
 * chosen row's root object before calling Set on it.
 */
using System;
using UnityEngine;

namespace Telrorex
{
    [Serializable]
    public class UiFigure
    { //======================================CLASS

        public GameObject m_rootObj;                            //!< 実体
        [Space(8)]
        public UISprite[] m_spriteArray;                        //!< スプライト
        [Space(8)]
        public string m_spriteNameFormat;                       //!< 名称フォーマット※0〜9を指定する{0}を含むこと

        private ulong m_maxNumber;                              //!< 最大
        private string[] m_spriteNameArray;                     //!< 名称リスト

        //----------------------------------
        /// <summary>				
        /// 初期化
        /// </summary>
        //----------------------------------
        public void Initialize()
        {
            // Computes 10 to the power of the sprite count, minus one: three sprites give 1000 - 1
            // = 999, and no sprites give 0.
            m_maxNumber = 1;
            for( int i=0; i < m_spriteArray.Length; i++) {
                m_maxNumber = 10 * m_maxNumber;
            }
            m_maxNumber--;
            m_spriteNameArray = new string[10];
            for( int i=0; i < m_spriteNameArray.Length; i++) {
                m_spriteNameArray[i] = string.Format( m_spriteNameFormat, i );
            }
            // Starts the row showing all zeros.
            Set(0);
        }

        //----------------------------------
        /// <summary>				
        /// 数値を設定
        /// </summary>
        /// <param name="in_number">数値</param>
        //----------------------------------
        public void Set(ulong in_number)
        {
            // Values above the capacity are clamped, not truncated, so 1234 on three sprites shows
            // 999.
            ulong number = (in_number > m_maxNumber) ? m_maxNumber : in_number;
            foreach( UISprite sprite in m_spriteArray) {
                if( number > 0) {
                    // The first sprite takes the ones digit: 42 on three sprites gives 2, then 4,
                    // then 0 for the third.
                    int index = (int)(number % 10);
                    number /= 10;
                    sprite.spriteName = m_spriteNameArray[index];
                } else {
                    // Once the remaining value reaches zero, each later sprite shows the 0 sprite,
                    // so leading zeros are drawn.
                    sprite.spriteName = m_spriteNameArray[0];
                }
            }
        }
        //----------------------------------
        /// <summary>				
        /// 数値を設定
        /// </summary>
        /// <param name="in_number">数値</param>
        //----------------------------------
        public void Set(long in_number)
        {
            // A negative value converts to a very large ulong and so is clamped to maxNumber.
            Set( (ulong)in_number );
        }
        //----------------------------------
        /// <summary>				
        /// 最大数プロパティ
        /// </summary>
        //----------------------------------
        public ulong maxNumber
        {
            get { return m_maxNumber;}
        }

        //----------------------------------
        /// <summary>				
        /// リストに数値セット
        /// </summary>
        /// <param name="in_figureArray">リスト</param>
        /// <param name="in_number">数値</param>
        //----------------------------------
        public static void SetFigureArray( UiFigure[] in_figureArray, ulong in_number)
        {
            // 対象を選択
            UiFigure current_figure = in_figureArray[in_figureArray.Length -1];
            // Takes the first figure whose capacity fits the value, so with capacities 9, 99 and
            // 999 the value 42 picks the second. If none fits, the last one is used and Set
            // clamps. The array needs at least one element.
            foreach( UiFigure figure in in_figureArray ) {
                if( in_number <= figure.maxNumber ) {
                    current_figure = figure;
                    break;
                }
            }

            // 選択された物しか表示させないぞっと
            Array.ForEach( in_figureArray, (e) => e.m_rootObj.SetActive( e == current_figure ) ); 

            // 値セット
            current_figure.Set( in_number );
        }
        //----------------------------------
        /// <summary>				
        /// リストに数値セット
        /// </summary>
        /// <param name="in_figureArray">リスト</param>
        /// <param name="in_number">数値</param>
        //----------------------------------
        public static void SetFigureArray( UiFigure[] in_figureArray, long in_number)
        {
            SetFigureArray( in_figureArray, (ulong)in_number);
        }
    }
}
