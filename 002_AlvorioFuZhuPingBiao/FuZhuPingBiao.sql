-- 报价分析（BaoJiaFenXi）所读写的表：各地区处理类中可见的SQL所用到的表与列。
-- 最简形式（SQLite，列不设类型）；V_ 开头的视图在此按表建立。

-- 标段扩展属性
CREATE TABLE tbl_ExtValue (Guid, Val1, ParentGuid, keyName);

-- 招标单位 / 招标文件
CREATE TABLE Tb_PingBiao_ZhaoBanDanWei (UnID, BiaoDuanGuid);
CREATE TABLE Tb_PingBiao_ZhaoBiaoWenjian (ZhaoBiaoWenJianGuid, AddressGuid);

-- 评标清单项
CREATE TABLE Tb_PingBiao_QingDanItem (guid, qddname, Id, QingDanguid, QingDanType, QDDID, Name, OptionValue, ZhaoBiaoWenJianGuid);
CREATE TABLE PingBiao_Tb_QingDanItem (id, ItemGuid, BiaoDuanGuid, ItemBidMoney, ItemBaseMoney, sig, IsDel, ItemType);

-- 清单项（各地区所用的列）
CREATE TABLE Tb_QingDanItem (
    BiaoDuanGuid, BiaoGuid, WeiBiaoID, Total, QingDanType, IsJiaShenIn,
    Bac2Price, Bac1Price, InputOK, FaxDate, CreateDate, FaxTime,
    Type, C4, Column4, Column5, BaoJiaBiLi,
    Tb_BiaoDuanGuid, Tb_IndexID, Tb_Code, Tb_Name, Tb_DanWei, Tb_ShuLiang, Tb_GongChengLiang, Tb_ShuLiangFormula,
    Tb_XiuGaiValue, Tb_MianYangBz, Tb_MianYangPDBz, Tb_IsHeBing, BphInfoQC, bpfgrade, bpfbaseval, IsBphBaseVal);
CREATE TABLE Tb_QingDanItem_HeiLongJiang (BaoJiaAverageValue, WeiFanBaoJiaAverageValue, XuHao1, XuHao3, BiaoDuanGuid);
CREATE TABLE V_PingBiao_QingDanItem_Bph (QingDanItemGuid, QingDanProperty, P1State, P2State, FXState, BiaoDuanGuid);
CREATE TABLE V_PingBiao_Tb_QingDanItem_Json_V (fenbumingcheng, danweimingcheng, danjia, biaoduanguid);
CREATE TABLE BPH_EXCEL_CONFIGDATA (BPH_BIAODUANGUID, BPH_SHEETNAME, BPH_ROWIND);

-- 四川：市政清单、台账、组合清单
CREATE TABLE sz_Tb_QingDanItem (Code, ChangDu, ZhiShu, BiaoDuanGuid);
CREATE TABLE cc_Temp_PingBiao_DQQingDan_3 (YanSuanFeiYong, ExeYanSuanFeiYong, InnerType);
CREATE TABLE cb_Combine_QingDan_SC (DanJia, ExeDanJia, CaiLiaoDanJia, InnerType, BiaoDuanGuid);
